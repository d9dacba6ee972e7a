/*
 * Drives the box through levels built from text maps, one cell per tile, then checks positions,
 * drawn text and objects. Columns run along x, and the map's last row lies at z 0 with each row
 * above it one step further along z, so in the first map B starts at (0, 1, 1) and key d takes it
 * to (1, 1, 1).
 */
using UnityEngine;
using Xunit;

public class BoxTests : Game
{
	[Fact]
	public void Roll_moves_one_tile_and_counts_the_move()
	{
		Level("...\nB..\n...");
		Do("key d");
		Near(new Vector3(1, 1, 1), At("Box"));
		Assert.True(Drew("moves: 1"));
		Do("key w");
		Near(new Vector3(1, 1, 2), At("Box"));
		Do("swipe -0.05 -0.05");
		Near(new Vector3(0, 1, 2), At("Box"));
		Assert.True(Drew("moves: 3"));
	}

	[Fact]
	public void A_block_refuses_the_roll_and_the_shot()
	{
		Level("B.#");
		Do("key d");
		Do("key d");
		// The first roll lands at x 1; the second would enter the block at x 2 and is refused, so
		// the count stays at 1.
		Near(new Vector3(1, 1, 0), At("Box"));
		Do("key space");
		Assert.Null(Find("Projectile(Clone)"));
		Assert.True(Drew("moves: 1"));
	}

	[Fact]
	public void Fall_lands_square_and_the_void_reloads_the_level()
	{
		Level("B. ");
		// Raised above the start, the box falls and must settle at whole-tile height 1 within a
		// second.
		Find("Box").transform.position = new Vector3(0, 3.2f, 0);
		Wait(1);
		Assert.Equal(new Vector3(0, 1, 0), At("Box"));
		GameObject info = Find("_LevelInfo");
		Do("key d");
		Do("key d");
		Wait(1);
		// The == check counts a destroyed object as gone, which Assert.Null, looking only at the
		// reference, would not.
		Assert.True(info == null);
		Near(new Vector3(0, 1, 0), At("Box"));
		Assert.True(Drew("moves: 0"));
	}

	[Fact]
	public void Shoot_opens_the_flaps_fires_along_the_lid_and_closes()
	{
		Level("..#\nB..");
		Do("key d");
		Press("space");
		BoxController box = Get<BoxController>("Box");
		Assert.True(box.boxOpenObject.activeSelf);
		Assert.True(box.flaps[0].animation.IsPlaying("half"));
		Assert.True(box.flaps[2].animation.IsPlaying("full"));
		Wait(0.1f);
		GameObject shot = Find("Projectile(Clone)");
		Wait(0.7f);
		Assert.True(box.boxClosedObject.activeSelf);
		// Fired after the roll to x 1, the shot has passed x 2 by 0.8 seconds and keeps height 1
		// to two decimal places.
		Assert.True(shot.transform.position.x > 2);
		Assert.Equal(1, shot.transform.position.y, 2);
		Wait(10);
		Assert.False(((Projectile)shot.GetComponent(typeof(Projectile))).mainBlob.activeSelf);
		Wait(3);
		Assert.True(shot == null);
	}

	[Fact]
	public void Ice_slides_on_until_off_the_ice_and_the_trail_goes()
	{
		Level("BIII.\n.....");
		Do("key d");
		Wait(0.5f);
		// One press carries the box from x 0 across the ice at x 1 to 3 onto plain ground at x 4,
		// counted as one move.
		Near(new Vector3(4, 1, 1), At("Box"));
		Assert.True(Drew("moves: 1"));
		Wait(1.5f);
		Assert.Null(Find("IceFx(Clone)"));
	}

	[Fact]
	public void Ice_stops_when_the_way_is_blocked()
	{
		Level("BIII#");
		Do("key d");
		Near(new Vector3(3, 1, 0), At("Box"));
	}

	[Fact]
	public void Portal_carries_the_box_above_its_partner()
	{
		Level("B1.\n..1");
		Press("d");
		Wait(0.85f);
		Assert.Equal(BoxState.TELEPORT, Get<BoxController>("Box").publicState);
		Assert.True(At("Listener").x > At("Box").x + 0.05f);
		Wait(1.5f);
		Near(new Vector3(2, 1, 0), At("Box"));
		Assert.Null(Find("Box").transform.parent);
		Assert.Null(Find("teleGrandParent"));
	}

	[Fact]
	public void Water_pushes_back_a_roll_against_the_flow()
	{
		Level("B<.");
		Do("key d");
		// The roll onto the flow at x 1 is pushed back to the start, and the count reaches 2.
		Near(new Vector3(0, 1, 0), At("Box"));
		Assert.True(Drew("moves: 2"));
	}

	[Fact]
	public void A_slide_is_taken_only_against_the_roll()
	{
		Level("B>.");
		Do("key d");
		Near(new Vector3(1, 1, 0), At("Box"));
		Assert.True(Drew("moves: 1"));
	}

	[Fact]
	public void A_hydrant_shot_pushes_the_box_along()
	{
		Level("H.B.#");
		Wait(3.5f);
		// Within 3.5 seconds the hydrant's water shot reaches the box at x 2 and moves it one tile
		// on to x 3.
		Near(new Vector3(3, 1, 0), At("Box"));
		Assert.Equal("Water", Find("Projectile(Clone)").tag);

		// Pushed off a stone, the box has left it: the stone crumbles with no further roll.
		Level("H.S.#\n..B..");
		Do("key w");
		Wait(2.5f);
		Near(new Vector3(3, 1, 1), At("Box"));
		Assert.Null(Find("Stone"));
	}

	[Fact]
	public void Puddle_splashes_and_a_roll_from_it_slips_forward()
	{
		Level("B~..");
		Do("key d");
		Assert.NotNull(Find("SplashFx(Clone)"));
		Do("key d");
		Near(new Vector3(2, 1, 0), At("Box"));
		Assert.NotNull(Find("SlipFx(Clone)"));
		Wait(1);
		Assert.Null(Find("SlipFx(Clone)"));
	}

	[Fact]
	public void Stone_crumbles_once_left()
	{
		Level("BS..");
		Do("key d");
		Assert.True(Find("Stone").collider.enabled);
		Do("key d");
		Wait(0.5f);
		Assert.Null(Find("Stone"));
	}

	[Fact]
	public void Goal_shows_the_score_and_saves_the_stars()
	{
		Level("B.X");
		Do("key d");
		Do("key d");
		Wait(1);
		Assert.True(Find("ScoreGUI").activeSelf);
		Assert.Equal(3, Stars("Orientation"));
		Assert.Equal(0, Stars("VictoryLap"));
		Stars stars = Get<Stars>("Stars");
		Assert.Equal(stars.activeColour, stars.stars[2].renderer.material.color);
	}
}
