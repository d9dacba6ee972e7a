/*
 * Places the knob from the saved SFX Volume. As the slider moves, it saves each value and plays a
 * random shooting clip at that volume as a preview, at most once every playFreq seconds.
 */
using UnityEngine;

public class sliderSFX : MonoBehaviour 
{
    private AudioClip[] shootSounds;
    private float lastPlayed;
    private float playFreq = 0.3f;
    float startVol;

    public void Start()
    {
        startVol = audio.volume;
        SendMessage("setPosition", PlayerPrefs.GetFloat("SFX Volume", 1));
        Object[] sounds = Resources.LoadAll("Sound/Shooting", typeof(AudioClip));
        shootSounds = new AudioClip[sounds.Length];
        for (int i = 0; i < sounds.Length; i++)
        {
            shootSounds[i] = sounds[i] as AudioClip;
        }
    }

    public void handleSlide(float newVolume)
    {
        PlayerPrefs.SetFloat("SFX Volume", newVolume);

        // With playFreq 0.3, a slide within 0.3 s of the last preview saves the value but plays
        // nothing.
        if (Time.time - lastPlayed > playFreq)
        {
            // The preview volume is scaled from the source's starting volume, just as btnLoadLevel
            // scales its sounds.
            audio.volume = startVol * newVolume;
            audio.clip = shootSounds[Random.Range(0, shootSounds.Length)];
            audio.Play();
            lastPlayed = Time.time;
        }
    }
}
