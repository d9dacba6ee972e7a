/*
 * Places the knob from the saved Music Volume, falling back to the Music-tagged object's current
 * volume, and applies and saves each new volume.
 */
using UnityEngine;

public class sliderMusic : MonoBehaviour
{
    GameObject musicReference;

    // Use this for initialization
    void Start()
    {
        musicReference = GameObject.FindGameObjectWithTag("Music");
        SendMessage("setPosition", PlayerPrefs.GetFloat("Music Volume", musicReference.audio.volume));
    }

    public void handleSlide(float newVolume)
    {
        musicReference.audio.volume = newVolume;
        PlayerPrefs.SetFloat("Music Volume", newVolume);
    }
}
