/*
 * Keeps a single copy of a second track alive across scene loads until a scene other than
 * VictoryLap loads, and ties its volume to the main music.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalMusic : MonoBehaviour
{
	private GameObject musicObject;
	private float prefsVol = 1;

	public void Start()
	{
		if (GameObject.FindGameObjectsWithTag(gameObject.tag).Length > 1) {
			UnityEngine.Object.Destroy(gameObject);
			// Destroy waits for the frame's end; Update stays off meanwhile.
			enabled = false;
		} else {
			UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
			audio.Play();
			// Needs an existing Music-tagged object, whose volume drives this track's volume in
			// Update.
			musicObject = GameObject.FindGameObjectsWithTag("Music")[0];
			prefsVol = PlayerPrefs.GetFloat("Music Volume", 1);
		}
	}

	public void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName != "VictoryLap") {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public void Update()
	{
		// Crossfades against the main music: with a saved volume of 1 and the main music at 0.2,
		// this track plays at 0.8.
		audio.volume = prefsVol - musicObject.audio.volume;
	}
}
