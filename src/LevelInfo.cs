/*
 * Holds per-level state: move count, star thresholds, time scale, pause and score screens, and
 * scene loading. Start publishes the object through a static so GetCurrent can reach it, applies
 * userTimeScale and hides both GUIs. ShowScore turns the move count into stars, keeps the best
 * rank under the level name plus "Stars" and unlocks the next level with a zero entry. LoadLevel
 * is a coroutine guarded by isLoading that unpauses, fades the main camera and loads after a
 * quarter second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelInfo : MonoBehaviour
{
	public int oneStarTarget = 50;
	public int twoStarTarget = 35;
	public int threeStarTarget = 25;
	public float userTimeScale = 1f;
	public string nextLevel = string.Empty;
	public GameObject movesGUI;
	public GameObject scoreGUI;
	public GameObject pauseGUI;
	private int numMoves;
	[NonSerialized]
	static GameObject currentLevelInfo;
	private bool isLoading;
	private bool isPaused;

	public static GameObject GetCurrent()
	{
		if (currentLevelInfo == null) {
			Debug.LogError("No LevelInfo object in scene! Ensure name is \"_LevelInfo\". ");
		}

		return currentLevelInfo;
	}

	public void Start()
	{
		Application.targetFrameRate = 60;

		if (Time.timeScale != userTimeScale) {
			Time.timeScale = userTimeScale;
			// Scaling the fixed step with time scale keeps 50 physics steps per real second.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
		}

		currentLevelInfo = gameObject;

		if (scoreGUI == null) {
			Debug.LogError("No scoreGUI object in scene!");
		}

		scoreGUI.SetActive(false);

		if (pauseGUI == null) {
			Debug.LogError("No pauseGUI object in scene!");
		}

		pauseGUI.SetActive(false);
		isLoading = false;
	}

	public void Update()
	{
		// Shift+R skips the level; Shift+Alt+R loads the Orientation scene instead.
		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R)) {
			if (Input.GetKey(KeyCode.LeftAlt)) {
				Application.LoadLevel("Orientation");
			} else {
				SkipLevel();
			}
		}
	}

	public void IncrementMoves()
	{
		numMoves++;
		movesGUI.SendMessage("SetMoves", numMoves);
	}

	public void SkipLevel()
	{
		// With the default targets, 99 moves ranks 1 star.
		numMoves = 99;
		ShowScore();
	}

	public void ShowScore()
	{
		scoreGUI.SetActive(true);
		int rank = GetStarRank();

		// The saved star count only ever rises.
		if (rank > PlayerPrefs.GetInt(Application.loadedLevelName + "Stars", 0)) {
			PlayerPrefs.SetInt(Application.loadedLevelName + "Stars", rank);
		}

		// A zero entry marks the next level as reached without touching a score already saved for
		// it.
		if (nextLevel != "_TitleScreen" && !PlayerPrefs.HasKey(nextLevel + "Stars")) {
			PlayerPrefs.SetInt(nextLevel + "Stars", 0);
		}

		scoreGUI.BroadcastMessage("SetStars", rank);
	}

	public IEnumerator LoadLevel(string levelToLoad)
	{
		if (!isLoading) {
			Unpause();
			isLoading = true;

			// "reset" reloads the current scene and "next" loads nextLevel; any other string is
			// taken as a scene name.
			if (levelToLoad.ToLower() == "reset") {
				levelToLoad = Application.loadedLevelName;
			} else if (levelToLoad.ToLower() == "next") {
				levelToLoad = this.nextLevel;
			}

			Camera.main.SendMessage("fadeOutTimed", 0.5f);
			yield return new WaitForSeconds(0.25f);
			Application.LoadLevel(levelToLoad);
		}
	}

	public void Pause()
	{
		// Pausing is refused while loading or while the score screen is showing.
		if (!isLoading && !scoreGUI.active) {
			isPaused = true;
			pauseGUI.SetActive(true);
			Time.timeScale = 0;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
		}
	}

	public void TogglePause()
	{
		if (isPaused) {
			Unpause();
		} else {
			Pause();
		}
	}

	public void Unpause()
	{
		isPaused = false;
		pauseGUI.SetActive(false);
		Time.timeScale = userTimeScale;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}

	public int GetStarRank()
	{
		// Checked from the tightest target down: with the defaults 20 moves gives 3, 30 gives 2
		// and anything above 35 gives 1.
		if (numMoves <= threeStarTarget) {
			return 3;
		} else if (numMoves <= twoStarTarget) {
			return 2;
		} else {
			return 1;
		}
	}
}
