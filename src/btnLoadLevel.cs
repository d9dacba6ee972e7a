/*
 * On mouse release, the button plays two shooting sounds, fades the main camera out and loads
 * nextLevel after half a second. A static flag blocks further clicks on every instance until a new
 * level finishes loading. The shooting clips are loaded once from Resources into a static array
 * that all instances share.
 */
using UnityEngine;
using System.Collections;

public class btnLoadLevel : MonoBehaviour 
{
    public string nextLevel = string.Empty;

    /// <summary>
    /// It is static so that one click locks every instance, and OnLevelWasLoaded clears it.
    /// </summary>
    private static bool isLoading = false;
    private static AudioClip[] shootSounds;
    AudioSource audio1;
    AudioSource audio2;
    float startVol1;
    float startVol2;

	void OnLevelWasLoaded(int level) 
    {
        isLoading = false;
    }

    void Start()
    {
        // Only the first instance to start loads the clips; later instances reuse the array.
        if(shootSounds == null)
        {
            Object[] sounds = Resources.LoadAll("Sound/Shooting",typeof(AudioClip));
            shootSounds = new AudioClip[sounds.Length];
            for (int i=0; i<sounds.Length; i++)
            {
                shootSounds[i] = sounds[i] as AudioClip;
            }
        }

        // The object needs at least two AudioSource components, and the first two returned are
        // used.
        Component[] audioSources = GetComponents(typeof(AudioSource));
        audio1 = (AudioSource)audioSources[0];
        audio2 = (AudioSource)audioSources[1];

        startVol1 = audio1.volume;
        startVol2 = audio2.volume;
    }
	
	public IEnumerator StartLoad (string levelToLoad, float delay)
	{
        int randSelect = Random.Range(0, shootSounds.Length);
        audio1.clip = shootSounds[randSelect];
        // The second clip is two places after the first and wraps around: with 5 clips and a pick
        // of 4, it is clip 1.
        audio2.clip = shootSounds[(randSelect + 2) % shootSounds.Length];

        // Scales each source's starting volume by the saved SFX Volume, which defaults to 1.
        audio1.volume = startVol1 *  PlayerPrefs.GetFloat("SFX Volume", 1);
        audio2.volume = startVol2 * PlayerPrefs.GetFloat("SFX Volume", 1);
        audio1.Play();
        // Staggers the second shot by 0.02 to 0.1 seconds.
        audio2.PlayDelayed(Random.Range(0.02f, 0.1f));
        Camera.main.SendMessage("fadeOutTimed", 1);
        yield return new WaitForSeconds (delay);//wait for exit animations on button to finish
		Application.LoadLevel (levelToLoad);
	}

	public void OnMouseUp() 
    {
        if (isLoading == false)
        {
            StartCoroutine(StartLoad(nextLevel, 0.5f));
            isLoading = true;
        }
	}

    public void SetLevel(string levelName)
    {
        nextLevel = levelName;
    }
}
