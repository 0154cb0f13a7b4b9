using UnityEngine;
using UnityEngine.UI;

public class SliderCall : MonoBehaviour
{

    // Récupérer le réglage du son et le set sur le slider
    void Start()
    {
        // Shows the saved volume, or full volume (1) when none has been saved yet.
        if(PlayerPrefs.HasKey("son")){
            gameObject.GetComponent<Slider>().value = PlayerPrefs.GetFloat("son");
        }else{
            gameObject.GetComponent<Slider>().value = 1;
        }
        
    }
}
