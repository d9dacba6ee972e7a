/*
 * Fades the first Music-tagged object out or back in at 0.5 volume per second. Start finds that
 * object, reads the saved volume as the fade-in ceiling and can start a fade on load. If both
 * flags are set, Update runs the fade out first.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicKillerRestorer : MonoBehaviour
{
	private GameObject musicObject;
	private bool fadeOut;
	private bool fadeIn;
	private float startVol = 1;
	public bool fadeInOnLoad;
	public bool fadeOutOnLoad;

	public void Start()
	{
		musicObject = GameObject.FindGameObjectsWithTag("Music")[0];
		startVol = PlayerPrefs.GetFloat("Music Volume", 1);
		
		if (fadeInOnLoad) 
		{
			FadeIn();
		}
		else if(fadeOutOnLoad)
		{
			FadeOut();
		}
	}

	public void Update()
	{
		if (fadeOut) {
			// From full volume a fade out takes two seconds, clamped at 0.
			musicObject.audio.volume = musicObject.audio.volume - 0.5f * Time.deltaTime;

			if (musicObject.audio.volume <= 0) {
				musicObject.audio.volume = 0;
				fadeOut = false;
			}
		} else if (fadeIn) {
			musicObject.audio.volume = musicObject.audio.volume + 0.5f * Time.deltaTime;

			if (musicObject.audio.volume >= startVol) {
				musicObject.audio.volume = startVol;
				fadeIn = false;
			}
		}
	}

	public void FadeIn()
	{
		if (musicObject != null) {
			fadeIn = true;
		}
	}

	public void FadeOut()
	{
		if (musicObject != null) {
			fadeOut = true;
		}
	}
}
