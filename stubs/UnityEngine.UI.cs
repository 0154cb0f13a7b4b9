// Stand-in for the UI and scene parts of the Unity engine (see UnityEngine.cs); not Unity.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();

        public static void LoadScene(string name)
        {
            Engine.objects.Clear();
            scenes[name]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}
