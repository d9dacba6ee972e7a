/*
 * Keeps one tagged music object across scene loads and applies the saved music volume at start and
 * on every load except VictoryLap.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicNoKill : MonoBehaviour
{
	public void Start()
	{
		if (GameObject.FindGameObjectsWithTag(gameObject.tag).Length > 1) {
			UnityEngine.Object.Destroy(gameObject);
		} else {
			UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
			audio.volume = PlayerPrefs.GetFloat("Music Volume", audio.volume);
			// Writing back creates the key on a first run, seeded with the inspector volume.
			PlayerPrefs.SetFloat("Music Volume", audio.volume);
			audio.Play();
		}
	}

	public void Update()
	{
	}

	public void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName != "VictoryLap") {
			audio.volume = PlayerPrefs.GetFloat("Music Volume", audio.volume);
		}
	}
}
