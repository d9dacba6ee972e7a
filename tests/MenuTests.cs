/*
 * Tests the title screen: level buttons with their stars and locks, volume sliders saved to
 * PlayerPrefs, the reset, link and quit buttons, and music kept across scenes.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	/// <summary>
	/// Presses over the named object for one frame and releases on the next, so both a press frame
	/// and a release frame run.
	/// </summary>
	static void Click(string name)
	{
		Engine.mouseTarget = Find(name);
		Engine.mouseHeld = true;
		Engine.Frame();
		Engine.mouseHeld = false;
		Engine.Frame();
	}

	[Fact]
	public void Level_select_shows_stars_locks_and_loads_after_the_sounds()
	{
		Engine.Run(0.1f);
		// With no stars saved, VictoryLap starts locked: its collider is off and its number
		// hidden, so clicking it leaves the title screen up.
		Assert.False(Find("VictoryLapButton").collider.enabled);
		Assert.False(Get<lvlStars>("VictoryLapButton").numberRef.activeSelf);
		Assert.False(Get<lvlStars>("OrientationButton").lockRef.activeSelf);
		Do("click VictoryLapButton");
		Assert.Equal("_TitleScreen", Application.loadedLevelName);
		PlayerPrefs.SetInt("OrientationStars", 2);
		PlayerPrefs.SetInt("VictoryLapStars", 0);
		PlayerPrefs.SetFloat("SFX Volume", 0.5f);
		Application.LoadLevel("_TitleScreen");
		Engine.Run(0.1f);
		Stars stars = (Stars)Find("OrientationButton").GetComponentsInChildren(typeof(Stars))[0];
		// Two stars saved for Orientation light the second star and leave the third dim.
		Assert.Equal(stars.activeColour, stars.stars[1].renderer.material.color);
		Assert.Equal(stars.inactiveColour, stars.stars[2].renderer.material.color);
		Click("OrientationButton");
		Component[] sounds = Find("OrientationButton").GetComponents(typeof(AudioSource));
		Assert.True(((AudioSource)sounds[0]).isPlaying && ((AudioSource)sounds[1]).isPlaying);
		Assert.Equal(0.5f, ((AudioSource)sounds[1]).volume);
		Click("VictoryLapButton");
		Assert.Null(Find("VictoryLapButton").audio.clip);
		// Clicking VictoryLap next plays no clip; the Orientation load comes only more than 0.4
		// seconds after the clicks.
		Wait(0.4f);
		Assert.Equal("_TitleScreen", Application.loadedLevelName);
		Wait(0.1f);
		Assert.Equal("Orientation", Application.loadedLevelName);
	}

	[Fact]
	public void Sliders_set_and_save_the_volumes_from_their_saved_values()
	{
		Do("drag MusicSlider 0.5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music Volume", 0), 2);
		Assert.Equal(0.5f, Find("Music").audio.volume, 2);
		Assert.Equal(0, At("MusicKnob").x, 2);
		Do("drag SFXSlider 0.25");
		float sfx = PlayerPrefs.GetFloat("SFX Volume", 0);
		// A drag to 0.25 saves about 0.108, not the drag position itself, while the music drag to
		// 0.5 saves 0.5.
		Assert.Equal(0.108f, sfx, 2);
		Assert.NotNull(Find("SFXSlider").audio.clip);
		Application.LoadLevel("_TitleScreen");
		Engine.Run(0.1f);
		Assert.Equal(0, At("MusicKnob").x, 2);
		Assert.Equal(-3.33f, At("SFXKnob").x, 1);
		Level("B..");
		Assert.Equal(sfx, Find("Box").audio.volume, 3);
		Get<Volume>("Volume").globalVolume = 0.3f;
		Wait(0.1f);
		Assert.Equal(0.3f, AudioListener.volume);
	}

	[Fact]
	public void Sfx_preview_plays_at_most_every_three_tenths_of_a_second()
	{
		sliderSFX slider = Get<sliderSFX>("SFXSlider");
		Wait(0.5f);
		slider.handleSlide(0.8f);
		Assert.True(slider.audio.isPlaying);
		Wait(0.1f);
		slider.handleSlide(0.6f);
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("SFX Volume", 0));
		// A tenth of a second after the first preview the new value is saved but no preview plays,
		// so the source keeps 0.8; 0.4 seconds after it, 0.4 plays.
		Assert.Equal(0.8f, slider.audio.volume);
		Wait(0.3f);
		slider.handleSlide(0.4f);
		Assert.Equal(0.4f, slider.audio.volume);
	}

	[Fact]
	public void Menu_buttons_reset_the_saves_quit_and_open_the_link()
	{
		PlayerPrefs.SetInt("OrientationStars", 3);
		Do("click ResetButton");
		Assert.Empty(PlayerPrefs.values);
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// The link opens by writing to the console, so output is captured, and it is restored in
		// finally so later tests write normally.
		Console.SetOut(output);
		try {
			Do("click WebButton");
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("Open URL: https://", output.ToString());
		Assert.NotNull(Find("WebButton").audio.clip);
		Do("click ExitButton");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Music_is_kept_once_across_scenes_and_fades_in_victory_lap()
	{
		PlayerPrefs.SetFloat("Music Volume", 0.8f);
		Application.LoadLevel("_TitleScreen");
		Wait(0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Volume"));
		Level("B..");
		Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
		Find("Music").audio.volume = 0.2f;
		Get<MusicKillerRestorer>("MusicRestorer").FadeIn();
		Wait(1);
		// Fading in from 0.2 to the saved 0.8 gives about 0.7 after one second and the full 0.8
		// after two.
		Assert.Equal(0.7f, Find("Music").audio.volume, 1);
		Wait(1);
		Assert.Equal(0.8f, Find("Music").audio.volume, 3);
		Level("B..", "VictoryLap");
		Wait(1);
		// In VictoryLap the main music fades out as the final music fades in, reaching 0 and 0.8
		// after two seconds.
		Assert.Equal(0.3f, Find("Music").audio.volume, 1);
		Assert.Equal(0.5f, Find("FinalMusic").audio.volume, 1);
		Wait(1);
		Assert.Equal(0, Find("Music").audio.volume);
		Assert.Equal(0.8f, Find("FinalMusic").audio.volume, 2);
		Application.LoadLevel("_TitleScreen");
		Wait(0.1f);
		Assert.Null(Find("FinalMusic"));
		Assert.Equal(0.8f, Find("Music").audio.volume, 3);
	}
}
