/*
 * Tests the level flow through LevelInfo: pausing, reloading, moving on to the next level and the
 * star ranks it saves.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// Looked up on every use, because each load replaces the _LevelInfo object.
	/// </summary>
	static LevelInfo Info { get { return Get<LevelInfo>("_LevelInfo"); } }

	[Fact]
	public void Pause_from_the_moves_button_or_escape_and_resume()
	{
		Level("B..");
		Do("button moves");
		Assert.True(Find("PauseGUI").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("click Resume");
		Assert.Null(Find("PauseGUI"));
		Assert.Equal(1, Time.timeScale);
		Do("key escape");
		Assert.Equal(0, Time.timeScale);
		Do("key escape");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void No_pause_while_loading_or_with_the_score_shown()
	{
		Level("B..");
		Info.SkipLevel();
		Do("key escape");
		Assert.Equal(1, Time.timeScale);
		Level("B..");
		Info.SendMessage("LoadLevel", "reset");
		// A load is already under way, so the pause is refused.
		Info.Pause();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Reset_gui_and_retry_reload_the_level_once_after_the_fade()
	{
		Level("B..");
		Do("key d");
		GameObject first = Find("_LevelInfo");
		Press("r");
		// The empty press adds a frame in which the fade texture is drawn, while the old level
		// still stands until 0.3 seconds pass.
		Press();
		Assert.True(Drew("[Texture2D]"));
		Assert.False(first == null);
		Wait(0.3f);
		Assert.True(first == null);
		Assert.True(Drew("moves: 0"));
		Assert.Equal("Orientation", Application.loadedLevelName);
		Info.SkipLevel();
		GameObject second = Find("_LevelInfo");
		Do("click Retry");
		Assert.True(second == null);
		Assert.Equal("Orientation", Application.loadedLevelName);
	}

	[Fact]
	public void Load_level_maps_reset_next_and_names_and_loads_once()
	{
		Level("B..");
		Info.SendMessage("LoadLevel", "NEXT");
		// The first request, NEXT, wins: the second call while it loads is dropped, and the level
		// after Orientation is VictoryLap.
		Info.SendMessage("LoadLevel", "_TitleScreen");
		Wait(0.5f);
		Assert.Equal("VictoryLap", Application.loadedLevelName);
		Info.SendMessage("LoadLevel", "_TitleScreen");
		Wait(0.5f);
		Assert.Equal("_TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void Next_and_continue_go_on_to_the_next_level()
	{
		Level("B.X");
		Info.SkipLevel();
		Do("click Next");
		Assert.Equal("VictoryLap", Application.loadedLevelName);
		Info.SkipLevel();
		Do("click Continue");
		Assert.Equal("_TitleScreen", Application.loadedLevelName);
		Level("B.X");
		Info.SkipLevel();
		Do("key space");
		Assert.Equal("VictoryLap", Application.loadedLevelName);
	}

	[Fact]
	public void Skip_scores_one_star_and_shift_alt_r_loads_orientation()
	{
		Level("B..", "VictoryLap");
		Do("key left shift+r");
		Assert.True(Find("ScoreGUI").activeSelf);
		Assert.Equal(1, Stars("VictoryLap"));
		Do("key left shift+left alt+r");
		Assert.Equal("Orientation", Application.loadedLevelName);
	}

	[Fact]
	public void Reset_button_gui_reloads_the_scene_directly_and_its_physics_runs_after_a_pause()
	{
		Level("B..");
		Do("button moves");
		GameObject first = Find("_LevelInfo");
		// Unlike r, which waits for the fade, this button reloads at once.
		Do("button Reset");
		Assert.True(first == null);
		Assert.Equal("Orientation", Application.loadedLevelName);
		GameObject second = Find("_LevelInfo");
		// Time runs again after the pause, so rolling off the left edge of B.. drops the box and
		// reloads the level within two seconds.
		Do("key a");
		Wait(2);
		Assert.True(second == null);
	}

	[Fact]
	public void Stars_follow_the_targets_and_the_best_rank_is_kept()
	{
		Level("B.X");
		LevelInfo info = Info;
		info.threeStarTarget = 1;
		info.twoStarTarget = 2;
		Do("key d");
		// With targets of 1 and 2 moves, one move ranks 3 stars and two moves rank 2.
		Assert.Equal(3, info.GetStarRank());
		Do("key d");
		Assert.Equal(2, info.GetStarRank());
		Wait(1);
		Assert.Equal(2, Stars("Orientation"));
		Level("B.X");
		// A skip scores one star, lower than the saved 2, so the best rank is kept.
		Info.SkipLevel();
		Assert.Equal(2, Stars("Orientation"));
		PlayerPrefs.SetInt("VictoryLapStars", 3);
		Info.SkipLevel();
		Assert.Equal(3, Stars("VictoryLap"));
		Level("B.X", "VictoryLap");
		Info.SkipLevel();
		// Skipping the last level writes no stars key for the title screen that follows it.
		Assert.False(PlayerPrefs.HasKey("_TitleScreenStars"));
	}
}
