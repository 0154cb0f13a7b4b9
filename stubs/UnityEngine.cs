// Stand-in for the Unity engine, written from what src/ calls; not Unity. A frame runs Start, moves
// bodies and sends their box contacts to private methods by name, then Update.
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    /// <summary>
    /// A zero vector gives NaN components here, while Unity returns a zero vector.
    /// </summary>
    public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
}

public class Transform
{
    public Vector2 position;
    public float rotation;
    public void Rotate(float x, float y, float z) => rotation += z;
    /// <summary>
    /// Moves along world axes whatever the rotation and ignores z, while Unity by default moves in
    /// the object's own space.
    /// </summary>
    public void Translate(float x, float y, float z) => position = new Vector2(position.x + x, position.y + y);
}

public class GameObject
{
    public string name, tag;
    public bool activeSelf = true;
    public Transform transform = new();
    public Component[] components;

    public GameObject(string name, params Component[] components)
    {
        this.name = name;
        this.components = components;
        Array.ForEach(components, c => c.gameObject = this);
        Engine.objects.Add(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
    public bool enabled = true;
    /// <summary>
    /// Removes the object at once, while Unity destroys it after the current update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    internal List<Collider2D> contacts = new();
}

public class Collider2D : Component
{
    public Vector2 size;
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class AudioClip
{
    public string name;
}

public class AudioSource : Component
{
    public float volume = 1;
    public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"son {clip.name} à {volume * volumeScale}");
}

public static class Time
{
    public static float timeScale = 1, deltaTime;
}

public enum KeyCode { Space, Q, D }

public static class Input
{
    internal static KeyCode[] held = { };
    public static bool GetKey(KeyCode key) => held.Contains(key);
}

public static class PlayerPrefs
{
    static Dictionary<string, float> values = new();
    public static bool HasKey(string key) => values.ContainsKey(key);
    /// <summary>
    /// A missing key throws here; Unity returns 0.
    /// </summary>
    public static float GetFloat(string key) => values[key];
    public static void SetFloat(string key, float value) => values[key] = value;
    public static void DeleteAll() => values.Clear();
}

public static class Application
{
    public static bool quitting;
    public static void Quit() => quitting = true;
}

public static class Engine
{
    public static List<GameObject> objects = new();

    public static List<T> Find<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    public static void Frame(float seconds, params KeyCode[] keys)
    {
        Input.held = keys;
        foreach (var script in Find<MonoBehaviour>().Where(s => !s.started))
        {
            script.started = true;
            script.Send("Start");
        }
        Time.deltaTime = seconds * Time.timeScale;
        foreach (var body in Find<Rigidbody2D>())
        {
            var step = body.velocity * Time.deltaTime;
            body.transform.Translate(step.x, step.y, 0);
            var (box, p) = (body.GetComponent<Collider2D>(), body.transform.position);
            var touching = Find<Collider2D>().Where(c => c != box && Math.Abs(p.x - c.transform.position.x) * 2 < box.size.x + c.size.x
                && Math.Abs(p.y - c.transform.position.y) * 2 < box.size.y + c.size.y).ToList();
            foreach (var other in touching.Except(body.contacts))
            {
                object message = other.isTrigger ? other : new Collision2D { gameObject = other.gameObject };
                // Only the moving body's scripts get the message, while Unity also notifies the
                // other object.
                foreach (var script in body.gameObject.components.OfType<MonoBehaviour>())
                {
                    script.Send(other.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", message);
                }
            }
            body.contacts = touching;
        }
        foreach (var script in Find<MonoBehaviour>().Where(s => s.enabled))
        {
            script.Send("Update");
        }
    }
}
