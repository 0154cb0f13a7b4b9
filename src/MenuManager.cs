/*
 * Handles the menu buttons: toggling pause, loading scenes, quitting, and saving the volume slider
 * as the "son" preference read by the ball script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject menu;
    public PlayerController player;
    private bool isPaused;
    public GameObject button;
    public Slider slider;

    public void clicPause(){
        if(isPaused)
        {
            button.SetActive(true);
            menu.SetActive(false);
            isPaused = false;
            // Time resumes only if Space was already pressed; otherwise the game stays frozen at
            // its start screen.
            if(player.hasPlayed){
                Time.timeScale = 1;
            }
        }
        else
        {
            button.SetActive(false);
            menu.SetActive(true);
            isPaused = true;
            Time.timeScale = 0;
        }
        // Disabling the controller while paused stops Space from unfreezing time and stops the
        // paddle from moving.
        player.enabled = !isPaused;
    }

    public void clicMenu(){
        SceneManager.LoadScene("MenuPrincipal");
    }

    public void clicVersJeu(){
        SceneManager.LoadScene("Game");
    }

    public void onMenuChange(){
        PlayerPrefs.SetFloat("son", slider.value);
    }


    public void quitterJeu(){
        Application.Quit();
    }



}
