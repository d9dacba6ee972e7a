/*
 * Tests the world around the box: bridges switched by shots, the snail, the camera and its fades,
 * tile looks, the moving background, helpers and two other box controllers.
 */
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
	/// <summary>
	/// Rolls one tile right first, so every shot below is fired from x 1.
	/// </summary>
	static void Shoot()
	{
		Do("key d");
		Do("key space");
	}

	[Fact]
	public void A_shot_toggles_the_crystal_bridge_and_swaps_the_dual_bridges()
	{
		Level("B.C\n..=");
		Assert.False(Find("Bridge").collider.enabled);
		Shoot();
		Assert.True(Find("Bridge").collider.enabled);
		Wait(0.5f);
		Assert.Equal(1, Find("Bridge").renderer.material.color.a, 2);
		Do("tap");
		Assert.False(Find("Bridge").collider.enabled);
		Level("B.D\n..[\n..]");
		Assert.False(Find("BridgeOne").collider.enabled);
		Assert.True(Find("BridgeTwo").collider.enabled);
		Shoot();
		Assert.True(Find("BridgeOne").collider.enabled);
		Assert.False(Find("BridgeTwo").collider.enabled);
	}

	[Fact]
	public void The_snail_walks_while_it_can_then_turns_and_kills()
	{
		Level("N..");
		Wait(1.1f);
		// The snail covers one tile in about 1.1 seconds; at x 2, with no tile ahead, it turns to
		// face -x.
		Near(new Vector3(1, 1, 0), At("SnailCat"));
		Wait(2.2f);
		Near(new Vector3(2, 1, 0), At("SnailCat"));
		Near(new Vector3(-1, 0, 0), Find("SnailCat").transform.forward);
		Level("B.N");
		GameObject info = Find("_LevelInfo");
		Wait(3.5f);
		Assert.True(info == null);
	}

	[Fact]
	public void The_camera_follows_the_box_and_fades()
	{
		Level("B..");
		Assert.True(Engine.drawn.Exists(d => d.text == "[Texture2D]" && d.alpha < 1));
		Do("key d");
		Wait(3);
		// With the box at (1, 1, 0), the camera settles at an offset of (-4, 5, -4) from it and
		// the listener one tile above it.
		Near(new Vector3(-3, 6, -4), At("Main Camera"));
		Near(new Vector3(1, 2, 0), At("Listener"));
		Assert.False(Drew("[Texture2D]"));
		Camera.main.SendMessage("fadeOutTimed", 1);
		Wait(0.5f);
		// fadeOutTimed over one second is about half drawn after half a second.
		Assert.True(Engine.drawn.Exists(d => d.text == "[Texture2D]" && d.alpha > 0.4f && d.alpha < 0.6f));
	}

	[Fact]
	public void Tiles_pick_their_look_and_turn_by_cell()
	{
		Level(".,I~S1\nB.....");
		Assert.Equal("grass", Find("Grass").renderer.material.name);
		Assert.Equal("banana", Find("Banana").renderer.material.name);
		Assert.Equal("ice", Find("Ice").renderer.material.name);
		Assert.Equal("puddle", Find("Puddle").renderer.material.name);
		Assert.Equal("stone", Find("StoneModel").renderer.material.name);
		Assert.Equal("portal", Find("Portal1").renderer.material.name);
		Assert.InRange(Find("Banana").renderer.material.color.b, 0.25f, 0.35f);
		Near(new Vector3(-1, 0, 0), Find("Banana").transform.forward);
		Assert.Equal("day", Find("Background").renderer.material.name);
	}

	[Fact]
	public void The_background_moves()
	{
		Level("B..");
		Vector3 island = At("Island"), planet = At("Planet");
		Vector3[] rest = Get<MeshWobble>("Cloud").initialVertices;
		Wait(1);
		Assert.NotEqual(island.z, At("Island").z);
		Assert.Equal(island.x, At("Island").x, 3);
		Assert.NotEqual(planet.y, At("Planet").y);
		Assert.NotEqual(Vector3.up, Find("Planet").transform.up);
		Assert.Equal(Time.time * 0.05f, Find("Sea").renderer.material.GetTextureOffset("_MainTex").x, 3);
		Vector3[] now = Find("Cloud").GetComponent(typeof(MeshFilter)) is MeshFilter f ? f.mesh.vertices : null;
		// Cloud vertices wobble, moving off their rest height but staying within 0.05 of it.
		Assert.InRange(now[0].y - rest[0].y, -0.05f, 0.05f);
		Assert.NotEqual(rest[0].y, now[0].y);
		Near(-Camera.main.transform.forward, Find("Billboard").transform.up);
	}

	[Fact]
	public void Helpers_show_fps_drop_touch_controls_find_and_ease()
	{
		Level("B..");
		Assert.Null(Find("TouchControls"));
		Assert.True(Drew("[logo]"));
		Assert.False(Drew("60 FPS"));
		Do("key left shift+f");
		Assert.True(Drew("60 FPS"));
		Assert.NotNull(Finder.Find("Box"));
		Assert.Null(Finder.Find("Nothing"));
		Assert.Equal(0.0625f, EaseHelper.EaseInOut(0.25f, 3), 4);
		// Equal steps below and above the middle mirror each other: 0.0625 and 0.9375 sum to 1.
		Assert.Equal(0.9375f, EaseHelper.EaseInOut(0.75f, 3), 4);
	}

	[Fact]
	public void Box_player_rolls_counts_and_is_pushed_back_by_water()
	{
		Level(".P<. ");
		Do("key a");
		Near(new Vector3(0, 1, 0), At("Box"));
		Assert.Equal("1", Get<GUIText>("MovesText").text);
		Do("key d");
		Do("key d");
		Wait(1);
		// From x 0 the two rolls right end back at x 0 after the water at x 2, with the count at
		// 3.
		Near(new Vector3(0, 1, 0), At("Box"));
		Assert.Equal("3", Get<GUIText>("MovesText").text);
		Do("key space");
		Assert.NotNull(Find("Projectile(Clone)"));
		Find("Box").transform.position = new Vector3(3, 1, 0);
		Do("swipe 0.05 0.05");
		GameObject info = Find("_LevelInfo");
		Wait(2);
		// Moved to x 3, the swipe rolls onto the empty cell at x 4 and the level reloads.
		Assert.True(info == null);
		Level("P..#");
		Do("swipe 0.3 0.3 0.6");
		Assert.Equal("2", Get<GUIText>("MovesText").text);
		// This swipe counts two moves and stops exactly at x 2, before the block at x 3.
		Near(new Vector3(2, 1, 0), At("Box"), 0.0001f);
	}

	[Fact]
	public void Simple_box_rolls_ninety_or_over_an_edge_or_up_a_wall_and_shoots_unless_upside_down()
	{
		Level("Q.");
		Press("space");
		Assert.Equal(BoxState.SHOOTING, Field(Get<BoxController1.SimpleBoxController>("Box"), "boxState"));
		Wait(0.5f);
		Do("key d");
		Near(new Vector3(1, 1, 0), At("Box"));
		Level("Q");
		Do("key d");
		// With no tile ahead, the roll carries the box over the edge to height 0, and shooting
		// while upside down keeps it idle.
		Near(new Vector3(1, 0, 0), At("Box"));
		Press("space");
		Assert.Equal(BoxState.IDLE, Field(Get<BoxController1.SimpleBoxController>("Box"), "boxState"));
		Level("Q#");
		Do("key d");
		// Against the block, the roll climbs to height 2.
		Near(new Vector3(1, 2, 0), At("Box"));
	}
}
