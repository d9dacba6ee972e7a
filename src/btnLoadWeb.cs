/*
 * On mouse press, the button plays two shooting clips and opens webLink with Application.OpenURL.
 * The clips are loaded once from Resources into a static array that instances share, and the first
 * two AudioSource components on the object play them.
 */
using UnityEngine;

public class btnLoadWeb : MonoBehaviour
{
    public string webLink = string.Empty;
    private static AudioClip[] shootSounds;
    AudioSource audio1;
    AudioSource audio2;

	void Start()
    {
        if (shootSounds == null)
        {
            Object[] sounds = Resources.LoadAll("Sound/Shooting", typeof(AudioClip));
            shootSounds = new AudioClip[sounds.Length];
            for (int i = 0; i < sounds.Length; i++)
            {
                shootSounds[i] = sounds[i] as AudioClip;
            }
        }

        Component[] audioSources = GetComponents(typeof(AudioSource));
        audio1 = (AudioSource)audioSources[0];
        audio2 = (AudioSource)audioSources[1];
    }

    public void StartLoad()
    {
        int randSelect = Random.Range(0, shootSounds.Length);
        audio1.clip = shootSounds[randSelect];
        // The second clip is two places after the first and wraps at the end of the array.
        audio2.clip = shootSounds[(randSelect + 2) % shootSounds.Length];
        audio1.Play();
        // The second sound starts 0.02 to 0.1 seconds after the first.
        audio2.PlayDelayed(Random.Range(0.02f, 0.1f));
        Application.OpenURL(webLink); 
    }

    public void OnMouseDown()
    {
        StartLoad();
    }
}
