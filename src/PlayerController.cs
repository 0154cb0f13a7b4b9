/*
 * Moves the paddle with Q and D inside an x range. Space hides the start text, marks hasPlayed and
 * sets the time scale to 1.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed;
    public float leftXRange;
    public float rightXRange;
    public GameObject text;
    public bool hasPlayed;
    void Start()
    {
    }

    void Update()
    {
        // Déplacement balle
        if(Input.GetKey(KeyCode.Space)){
            hasPlayed = true;
            text.SetActive(false);
            Time.timeScale = 1;
        }

        // The bound is checked before moving, so the paddle can pass it by one frame's step.
        if(Input.GetKey(KeyCode.Q) && transform.position.x > leftXRange)
        {
            // The step is scaled by deltaTime, which is zero while time is frozen, so the paddle
            // cannot move then.
            transform.Translate(-speed * Time.deltaTime,0,0 );
        }
        if(Input.GetKey(KeyCode.D) && transform.position.x < rightXRange)
        {
            transform.Translate(speed * Time.deltaTime,0,0 );
        }
    }
}
