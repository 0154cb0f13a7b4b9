/*
 * Runs the breakout ball. It starts with time frozen and moves at a fixed speed along a diagonal.
 * Each collision re-aims it away from the centre of whatever it hit, and bricks are scored and
 * destroyed. The paddle resets the streak, while trigger walls mirror one velocity component.
 * Falling below -yRange resets the ball, the paddle, the score and the streak, and freezes time
 * again. Sound volumes are scaled by the "son" preference, which is read once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallScript : MonoBehaviour
{
    public float speed;
    public float yRange;
    public Text scoreText;
    public GameObject player;
    public GameObject canvas;
    public AudioClip bouncingSound;
    public AudioClip breakingSound;
    public AudioSource audioSource;
    public AudioSource backgroundMusic;
    public float boingLevel;
    public float breakingLevel;
    int score;
    int streak;
    Vector2 initialPos;
    Vector2 initialPlayerPos;
    Vector2 initialSpeed;
    Rigidbody2D rb;
    float soundSettings;
    void Start()
    {
        // Time stays frozen until PlayerController sees Space and sets the time scale to 1.
        Time.timeScale = 0;

        initialSpeed = new Vector2(-1,1);
        // (-1,1) normalized is about (-0.707, 0.707), so with speed 5 the launch velocity is about
        // (-3.54, 3.54), up and to the left.
        initialSpeed = initialSpeed.normalized * speed;

        rb = GetComponent<Rigidbody2D>();
        
        rb.velocity = initialSpeed;
        
        streak = 1;

        score=0;
        initialPos = transform.position;
        initialPlayerPos = player.transform.position;

        if(PlayerPrefs.HasKey("son")){
            soundSettings = PlayerPrefs.GetFloat("son");
            // The stored value scales the inspector volume, so 0.5 halves it; without the key,
            // soundSettings is 1 and every clip plays at its own level.
            backgroundMusic.volume *= soundSettings;
        }else{
            soundSettings = 1;
        }
    }

    void Update()
    {
        // Système de perte si on passe trop près du bas
        if(transform.position.y < -yRange){
            // The launch velocity is restored so the next start goes the same way, and time is
            // frozen so the player must press Space again.
            rb.velocity = initialSpeed;
            player.transform.position = initialPlayerPos;
            transform.position = initialPos;
            score = 0;
            streak = 1;
            scoreText.text = "Score : " + score.ToString();
            Time.timeScale = 0;
        }

        // Effet rotationnel sur la balle
        if(Time.timeScale == 1){
            // Spins at 100 degrees per second, only while the game runs.
            transform.Rotate(0,0,1 * Time.deltaTime * 100);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Si la balle touche quoi que ce soit
        // Calcul d'un vecteur vitesse différent
        // Normalisation et intensification pour plus de vitesse
        // Attribution de ce vecteur vers la balle

        float x = transform.position.x - collision.transform.position.x;
        float y = transform.position.y - collision.transform.position.y;
        Vector2 vec = new Vector2(x,y);
        // The new direction points from the hit object's centre to the ball: ball at (1,2) and
        // brick at (1,1) give (0,1), straight up at full speed.
        vec = vec.normalized * speed;

        rb.velocity = vec;

        // Si l'objet est une brique, on ajoute les valeurs
        if(collision.gameObject.CompareTag("Brick"))
        {
            audioSource.PlayOneShot(breakingSound, soundSettings*breakingLevel);
            // The streak raises each brick's value: three bricks in a row give 100, 200 and 300,
            // for 600 in total.
            score += 100 * streak;
            streak++;
            scoreText.text = "Score : " + score.ToString();
            Destroy(collision.gameObject);
            // Returning here skips the paddle check for bricks.
            return;
        }
        

        // Si c'est le joueur on reset la série
        if(collision.gameObject.name == "Player")
        {
            audioSource.PlayOneShot(bouncingSound, soundSettings*boingLevel);
            streak = 1;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        // Bouncing sur chaque mur
        if(collision.gameObject.name == "LeftWall" || collision.gameObject.name == "RightWall")
        {
            audioSource.PlayOneShot(bouncingSound, soundSettings*boingLevel);
            Vector2 vec = new Vector2(-1,1);
            // The component-wise product flips only x, so (3,4) becomes (-3,4).
            rb.velocity = rb.velocity * vec;
        } else
        if(collision.gameObject.name == "TopWall")
        {
            audioSource.PlayOneShot(bouncingSound, soundSettings*boingLevel);
            Vector2 vec = new Vector2(rb.velocity.x,-rb.velocity.y);
            rb.velocity = vec ;
        }
    }
}
