// The start, in the editor's place: builds the two scenes in code; each typed line is a frame.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Space-separated names of public MenuManager methods that a typed line may call; each scene
    /// builder sets it, so it follows the scene loaded last.
    /// </summary>
    static string buttons;

    public static void Main()
    {
        SceneManager.scenes["Game"] = Game;
        SceneManager.scenes["MenuPrincipal"] = MenuPrincipal;
        // LoadScene runs the registered builder at once, so the menu objects and buttons exist
        // before the first line is read.
        SceneManager.LoadScene("MenuPrincipal");
        // Quitting is checked before each read, so a line that sets the flag is the last one read.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
        {
            // Taken before the line acts; [0] throws if no MenuManager is active.
            var menu = Engine.Find<MenuManager>()[0];
            // Only a whole line equal to a button name calls that method by reflection, with no
            // arguments.
            if (buttons.Split(' ').Contains(line))
            {
                typeof(MenuManager).GetMethod(line).Invoke(menu, null);
            }
            else if (float.TryParse(line, out float value))
            {
                // A number sets the slider, and onMenuChange is then called by hand, since the
                // stub slider raises no event.
                menu.slider.value = value;
                menu.onMenuChange();
            }
            // Every key whose name is a space-separated word of the line is held for this one 0.02
            // s frame, so "Space D" holds both keys.
            Engine.Frame(0.02f, Enum.GetValues<KeyCode>().Where(k => line.Split(' ').Contains(k.ToString())).ToArray());
            Console.WriteLine(State());
        }
    }

    static string State()
    {
        // No active ball means the menu scene, which reports only the slider value.
        var ball = Engine.Find<BallScript>().FirstOrDefault();
        if (ball == null)
        {
            return $"son {Engine.Find<Slider>()[0].value}";
        }
        var (p, hint) = (ball.transform.position, ball.player.GetComponent<PlayerController>().text);
        return $"balle {p.x:0.0} {p.y:0.0} {ball.transform.rotation:0}°, raquette {ball.player.transform.position.x:0.0}, "
            + $"{ball.scoreText.text}, briques {Engine.objects.Count(o => o.tag == "Brick")}, musique {ball.backgroundMusic.volume}, "
            + $"temps {Time.timeScale}" + (hint.activeSelf ? ", " + hint.name : "");
    }

    public static void MenuPrincipal()
    {
        buttons = "clicVersJeu quitterJeu";
        var slider = new Slider();
        new GameObject("Slider", slider, new SliderCall());
        new GameObject("MenuManager", new MenuManager { slider = slider });
    }

    public static void Game()
    {
        buttons = "clicPause clicMenu quitterJeu";
        var player = new PlayerController { speed = 5, leftXRange = -3, rightXRange = 3, text = new GameObject("Appuyez sur Espace") };
        Box("Player", 0, -3, 2, 0.3f, player);
        Box("LeftWall", -4.5f, 0, 1, 10);
        Box("RightWall", 4.5f, 0, 1, 10);
        Box("TopWall", 0, 4.5f, 10, 1);
        // x takes -3, -1.5, 0, 1.5 and 3, all exact in binary, so five bricks are built.
        for (float x = -3; x <= 3; x += 1.5f)
        {
            Box("Brique", x, 3, 1.2f, 0.4f).tag = "Brick";
        }
        var score = new Text { text = "Score : 0" };
        var music = new AudioSource { volume = 0.8f };
        var effects = new AudioSource();
        new GameObject("Canvas", score, music);
        // The ball sits 0.5 above the paddle and is the only object here with a Rigidbody2D, so it
        // is the only body the frame moves and tests for contacts.
        Box("Balle", 0, -2.5f, 0.3f, 0.3f, effects, new Rigidbody2D(), new BallScript
        {
            speed = 5, yRange = 4, scoreText = score, player = player.gameObject, audioSource = effects,
            backgroundMusic = music, bouncingSound = new AudioClip { name = "boing" }, breakingSound = new AudioClip { name = "cassure" },
            boingLevel = 0.5f, breakingLevel = 1
        });
        var slider = new Slider();
        // The pause menu starts inactive, so Engine.Find skips its slider and SliderCall until it
        // is shown.
        var menu = new GameObject("MenuPause", slider, new SliderCall()) { activeSelf = false };
        new GameObject("MenuManager", new MenuManager { menu = menu, player = player, button = new GameObject("BoutonPause"), slider = slider });
    }

    // A box collider centred on (x, y); the walls are triggers.
    static GameObject Box(string name, float x, float y, float width, float height, params Component[] components) =>
        new GameObject(name, components.Append(new Collider2D { size = new Vector2(width, height), isTrigger = name.EndsWith("Wall") }).ToArray())
        {
            transform = { position = new Vector2(x, y) }
        };
}
