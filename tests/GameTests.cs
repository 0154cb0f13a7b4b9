/*
 * Checks the Game scene through the stub engine by reading positions, velocities, score text and
 * console output. The constructor sends console output to a buffer, clears saved preferences,
 * loads Game and runs one frame, so Start has run on the active scripts before the ball is picked
 * up. Shoot places the ball, sets its velocity, runs one frame and returns the velocity that any
 * contact in that frame left. Engine objects, time scale and preferences are static, so the tests
 * share them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    BallScript ball;
    StringWriter output = new();

    public GameTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        SceneManager.scenes["Game"] = Program.Game;
        SceneManager.LoadScene("Game");
        Frames(1);
        ball = Engine.Find<BallScript>()[0];
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.02f, keys);
        }
    }

    Vector2 Shoot(float x, float y, float vy, float vx = 0)
    {
        ball.transform.position = new Vector2(x, y);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
        Frames(1);
        return ball.GetComponent<Rigidbody2D>().velocity;
    }

    [Fact]
    public void PaddleMovesOnceStartedAndStopsAtTheRanges()
    {
        var paddle = ball.player.transform;
        // Engine.Find skips an inactive ball, so it neither moves nor runs Update.
        ball.gameObject.SetActive(false);
        Frames(40, KeyCode.Space, KeyCode.D);
        Assert.InRange(paddle.position.x, 3, 3.11f);
        Frames(80, KeyCode.Q);
        Assert.InRange(paddle.position.x, -3.11f, -3);
    }

    [Fact]
    public void BallBouncesAndScoresAStreakThatThePaddleAndALostBallReset()
    {
        Frames(1, KeyCode.Space, KeyCode.D);
        Assert.Equal(new Vector2(5, 1), Shoot(-3.8f, 0, 1, -5));
        Assert.Equal(new Vector2(1, -5), Shoot(0, 3.8f, 5, 1));
        Assert.True(ball.transform.rotation > 0);
        Shoot(-3, 2.6f, 5);
        // Effects volume 1 times boingLevel 0.5, then times breakingLevel 1, gives these two
        // lines, so the brick at -3 was hit and broken.
        Assert.EndsWith("son boing à 0.5\nson cassure à 1\n", output.ToString());
        Shoot(-1.5f, 2.6f, 5);
        Shoot(0, 2.6f, 5);
        // 600 after three bricks, then 700 after a paddle hit and one more brick, fits a streak of
        // 100, 200, 300 that the paddle resets to 100.
        Assert.Equal(("Score : 600", 2), (ball.scoreText.text, Engine.objects.Count(o => o.tag == "Brick")));
        Assert.Equal(new Vector2(2, 1).normalized * 5, Shoot(0.5f, -2.65f, -5));
        Shoot(1.5f, 2.6f, 5);
        Assert.Equal("Score : 700", ball.scoreText.text);
        Frames(1, KeyCode.D);
        // From -4.05, one downward frame passes yRange 4, so the ball is lost: it returns above
        // the recentred paddle, the score resets and time stops until Space.
        Assert.Equal(new Vector2(-1, 1).normalized * 5, Shoot(0, -4.05f, -5));
        Assert.Equal((-2.5f, 0f, "Score : 0", 0f),
            (ball.transform.position.y, ball.player.transform.position.x, ball.scoreText.text, Time.timeScale));
        Frames(1, KeyCode.Space);
        Shoot(3, 2.6f, 5);
        Assert.Equal("Score : 100", ball.scoreText.text);
    }

    [Fact]
    public void PauseResumesOnlyOnceSpaceWasPressed()
    {
        var menu = Engine.Find<MenuManager>()[0];
        menu.clicPause();
        Frames(1, KeyCode.Space);
        menu.clicPause();
        Assert.Equal(0, Time.timeScale);
        Frames(1, KeyCode.Space);
        menu.clicPause();
        Assert.Equal((true, false, 0f), (menu.menu.activeSelf, menu.button.activeSelf, Time.timeScale));
        menu.clicPause();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StartChangesScenesAndSavesTheSoundUntilQuit()
    {
        // Each line is one frame: the empty line reports the slider, 0.5 sets it, clicVersJeu
        // enters Game with music at 0.8 × 0.5, clicMenu returns to the saved 0.5, and quitterJeu
        // ends the loop before D is read.
        Console.SetIn(new StringReader("\n0.5\nclicVersJeu\nSpace\nclicMenu\nquitterJeu\nD\n"));
        Program.Main();
        Assert.Equal("son 1\nson 0.5\nballe 0.0 -2.5 0°, raquette 0.0, Score : 0, briques 5, musique 0.4, temps 0, Appuyez sur Espace\n"
            + "balle 0.0 -2.5 0°, raquette 0.0, Score : 0, briques 5, musique 0.4, temps 1\nson 0.5\nson 0.5\n", output.ToString());
    }
}
