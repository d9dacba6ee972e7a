// The host's part: the scenes that Unity would load from scene files, built in code. Nothing is drawn, so
// meshes, materials and textures are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code. Title makes the menu, and Level turns a text map into
/// tiles, switches, hazards, the box and the level's GUI. Small helpers each create one object or
/// component and return it, so calls nest and chain.
/// </summary>
public static class Scenes
{
	const int BlockLayer = 8;

	/// <summary>
	/// The parent is set before the position, so the position given is a world position whatever
	/// the parent.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = position;
		return g;
	}

	static BoxCollider Solid(GameObject g, float size = 1, bool trigger = false)
	{
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = new Vector3(size, size, size);
		c.isTrigger = trigger;
		return c;
	}

	static Material Tint(string name, float r, float g, float b) { return new Material { name = name, color = new Color(r, g, b, 1) }; }
	static Material[] Tints(string name, float r, float g, float b) { return new[] { Tint(name, r, g, b) }; }

	static Renderer Paint(GameObject g, Material material)
	{
		Renderer r = g.AddComponent<Renderer>();
		r.material = material;
		return r;
	}

	/// <summary>
	/// An end event is placed at the clip's length, so it is sent on the frame the clip reaches its
	/// end. Calling this again on the same object adds another clip to the one Animation. auto
	/// makes this clip the default, played when the component starts.
	/// </summary>
	static Animation Clip(GameObject g, string name, float length, string endEvent = null, bool auto = false)
	{
		Animation a = g.animation ?? g.AddComponent<Animation>();
		a.AddClip(name, length, endEvent == null ? new KeyValuePair<float, string>[0] : new[] { new KeyValuePair<float, string>(length, endEvent) });
		if (auto) {
			a.clip = name;
			a.playAutomatically = true;
		}
		return a;
	}

	/// <summary>
	/// Every button gets a one-unit collider, since the engine sends mouse messages only to objects
	/// with an enabled collider.
	/// </summary>
	static T Button<T>(string name, Vector3 position, GameObject parent = null) where T : Component
	{
		GameObject g = Make(name, position, parent);
		Solid(g);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Places three grey stars one unit apart going east: a row at (-4, 1, 0) puts them at x -4, -3
	/// and -2.
	/// </summary>
	static GameObject StarRow(GameObject parent, Vector3 position)
	{
		GameObject row = Make("Stars", position, parent);
		Stars stars = row.AddComponent<Stars>();
		stars.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			stars.stars[i] = Make("Star" + (i + 1), position + new Vector3(i, 0, 0), row);
			Paint(stars.stars[i], Tint("star", 0.5f, 0.5f, 0.5f));
		}
		stars.activeColour = new Color(1, 0.85f, 0, 1);
		stars.inactiveColour = new Color(0.3f, 0.3f, 0.3f, 1);
		return row;
	}

	/// <summary>
	/// The MainCamera tag is what lets Camera.main find it.
	/// </summary>
	static GameObject MainCamera(Vector3 position)
	{
		GameObject camera = Make("Main Camera", position, null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFadeJS>();
		return camera;
	}

	public static void Title()
	{
		GameObject camera = MainCamera(new Vector3(0, 0, -10));
		GameObject music = Make("Music", Vector3.zero, null, "Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicNoKill>();
		GameObject volume = Make("Volume", Vector3.zero, null, "Volume");
		volume.AddComponent<Volume>();
		volume.AddComponent<UniquePersistent>();
		// The same names as the level scenes the host registers.
		string[] levels = { "Orientation", "VictoryLap" };
		// The level buttons sit at x -3 and 3. Each star row starts one unit west of and below its
		// button, and Number and Lock sit at slightly lower z.
		for (int i = 0; i < levels.Length; i++) {
			GameObject button = Button<btnLoadLevel>(levels[i] + "Button", new Vector3(-3 + 6 * i, 2, 0)).gameObject;
			button.AddComponent<AudioSource>();
			button.AddComponent<AudioSource>();
			lvlStars info = button.AddComponent<lvlStars>();
			info.levelName = levels[i];
			info.starsRef = StarRow(button, new Vector3(-4 + 6 * i, 1, 0));
			info.numberRef = Make("Number", new Vector3(-3 + 6 * i, 2, -0.1f), button);
			info.lockRef = Make("Lock", new Vector3(-3 + 6 * i, 2, -0.2f), button);
		}
		for (int i = 0; i < 2; i++) {
			// Makes two sliders, music at y -1 and sound effects at y -2.5, each with a knob child
			// at the same height and menuCam set to the title camera.
			sliderBar bar = Button<sliderBar>(i == 0 ? "MusicSlider" : "SFXSlider", new Vector3(0, -1 - 1.5f * i, 0));
			GameObject slider = bar.gameObject;
			bar.menuCam = camera;
			bar.sliderReference = Make(i == 0 ? "MusicKnob" : "SFXKnob", new Vector3(0, -1 - 1.5f * i, -0.1f), slider);
			if (i == 0) {
				slider.AddComponent<sliderMusic>();
			} else {
				slider.AddComponent<AudioSource>();
				slider.AddComponent<sliderSFX>();
			}
		}
		Button<btnFullReset>("ResetButton", new Vector3(-4, -4, 0));
		Button<btnExitApp>("ExitButton", new Vector3(4, -4, 0));
		btnLoadWeb web = Button<btnLoadWeb>("WebButton", new Vector3(0, -4, 0));
		web.webLink = "https://example.com/more-puzzles";
		web.gameObject.AddComponent<AudioSource>();
		web.gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Every tile is on BlockLayer, solid and rendered, with a fresh blank material when no look is
	/// given.
	/// </summary>
	static GameObject Tile(string name, Vector3 cell, string tag = "Untagged", GameObject parent = null, Material look = null)
	{
		GameObject tile = Make(name, cell, parent, tag);
		tile.layer = BlockLayer;
		Solid(tile);
		Paint(tile, look ?? new Material());
		return tile;
	}

	static GameObject Grass(Vector3 cell)
	{
		GameObject tile = Tile("Grass", cell);
		tile.AddComponent<GrassTile>().materials = Tints("grass", 0.3f, 0.8f, 0.3f);
		return tile;
	}

	/// <summary>
	/// A projectile template kept out of the scene as a prefab, with a 0.2 trigger collider so hits
	/// arrive as OnTriggerEnter. The hydrant's shots are tagged Water and the box's Untagged; the
	/// explosion child starts with emission off.
	/// </summary>
	static GameObject Projectile(string tag)
	{
		GameObject shot = Engine.Prefab(Make("Projectile", Vector3.zero, null, tag));
		Solid(shot, 0.2f, true);
		Projectile projectile = shot.AddComponent<Projectile>();
		projectile.mainBlob = Make("Blob", Vector3.zero, shot);
		Paint(projectile.mainBlob, Tint("blob", 0.4f, 0.6f, 1));
		Make("Trail", Vector3.zero, shot).AddComponent<ParticleSystem>();
		projectile.explosionParent = Make("Explosion", Vector3.zero, shot);
		projectile.explosionParent.AddComponent<ParticleSystem>().enableEmission = false;
		return shot;
	}

	/// <summary>
	/// A particle prefab whose DelayedDestroyer is set to one second.
	/// </summary>
	static GameObject Fx(string name)
	{
		GameObject fx = Engine.Prefab(Make(name, Vector3.zero));
		fx.AddComponent<ParticleSystem>();
		fx.AddComponent<DelayedDestroyer>().delay = 1;
		return fx;
	}

	/// <summary>
	/// The caller places it one cell up. Every crystal in a level gets the same Bridges group.
	/// </summary>
	static void Crystal(Vector3 position, GameObject bridge)
	{
		GameObject crystal = Make("CrystalSwitch", position);
		Solid(crystal, 0.6f);
		crystal.AddComponent<CrystalSwitch>().bridgeReference = bridge;
		Paint(Make("Crystal", position, crystal), Tint("crystal", 1, 1, 1));
		Make("Sparkles", position, crystal).AddComponent<ParticleSystem>();
	}

	static void DualSwitch(Vector3 position, GameObject one, GameObject two)
	{
		GameObject dual = Make("DualBridgeSwitch", position);
		Solid(dual, 0.6f);
		DualBridgeSwitch script = dual.AddComponent<DualBridgeSwitch>();
		script.bridgeOne = one;
		script.bridgeTwo = two;
		script.mainCrystal = Make("MainCrystal", position, dual);
		Paint(script.mainCrystal, Tint("crystal", 1, 1, 1));
		script.smallCrystals = Make("SmallCrystals", position, dual);
		Paint(Make("SmallCrystal", position, script.smallCrystals), Tint("crystal", 1, 1, 1));
	}

	/// <summary>
	/// The model plays its Hydrant clip from the start, and shots leave from a nozzle 0.6 east of
	/// the centre, facing east.
	/// </summary>
	static void Hydrant(Vector3 position)
	{
		GameObject hydrant = Make("FireHydrant", position);
		hydrant.layer = BlockLayer;
		Solid(hydrant);
		hydrant.AddComponent<AudioSource>();
		FireHydrant script = hydrant.AddComponent<FireHydrant>();
		script.animationModel = Make("HydrantModel", position, hydrant);
		Clip(script.animationModel, "Hydrant", 1, null, true);
		script.projectileSpawnPoint = Make("Nozzle", position + new Vector3(0.6f, 0, 0), hydrant);
		script.projectileSpawnPoint.transform.forward = new Vector3(1, 0, 0);
		script.projectilePrefab = Projectile("Water");
	}

	/// <summary>
	/// A Kill-tagged trigger facing east. Both clips end by sending AnimationOverEvent to the
	/// model, which carries the AnimationEventRelay.
	/// </summary>
	static void Snail(Vector3 position)
	{
		GameObject snail = Make("SnailCat", position, null, "Kill");
		Solid(snail, 0.8f, true);
		snail.transform.forward = new Vector3(1, 0, 0);
		SnailCat script = snail.AddComponent<SnailCat>();
		script.moveObj = Make("SnailModel", position, snail);
		script.moveObj.AddComponent<AnimationEventRelay>();
		Clip(script.moveObj, "SCmove", 1, "AnimationOverEvent");
		Clip(script.moveObj, "SCturn", 1, "AnimationOverEvent");
	}

	/// <summary>
	/// The map letter picks the controller. Q gets only a SimpleBoxController and no spawn point. P
	/// gets a BoxPlayer with a projectile and moves text. B gets the full BoxController with
	/// sounds, flaps and effect prefabs.
	/// </summary>
	static GameObject Box(Vector3 position, char kind)
	{
		GameObject box = Make("Box", position, null, "Player");
		Solid(box, 0.8f);
		if (kind == 'Q') {
			box.AddComponent<BoxController1.SimpleBoxController>();
			return box;
		}
		// The spawn point sits 0.6 above the box's centre; P and B boxes both use it.
		GameObject spawn = Make("SpawnPoint", position + new Vector3(0, 0.6f, 0), box);
		spawn.transform.Rotate(new Vector3(-90, 0, 0));
		if (kind == 'P') {
			BoxPlayer player = box.AddComponent<BoxPlayer>();
			player.projectileSpawnPoint = spawn;
			player.projectilePrefab = Projectile("Untagged");
			player.movesGUI = Make("MovesText", Vector3.zero);
			player.movesGUI.AddComponent<GUIText>();
			return box;
		}
		for (int i = 0; i < 3; i++) box.AddComponent<AudioSource>();
		box.AddComponent<SfxVolume>();
		BoxController script = box.AddComponent<BoxController>();
		script.projectileSpawnPoint = spawn;
		script.projectilePrefab = Projectile("Untagged");
		script.boxOpenObject = Make("BoxOpen", position, box);
		script.boxClosedObject = Make("BoxClosed", position, box);
		script.flaps = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Each hinge faces inward, so its back points out over the side its flap opens to.
			GameObject hinge = Make("Hinge" + i, position + new Vector3(i == 1 ? 0.5f : i == 3 ? -0.5f : 0, 0.5f, i == 0 ? 0.5f : i == 2 ? -0.5f : 0), box);
			hinge.transform.Rotate(new Vector3(0, 180 + 90 * i, 0));
			script.flaps[i] = Make("Flap" + i, hinge.transform.position, hinge);
			// Each flap has a half clip and a full clip, each half a second long with no end
			// event.
			Clip(script.flaps[i], "half", 0.5f);
			Clip(script.flaps[i], "full", 0.5f);
		}
		script.slipFxPrefab = Fx("SlipFx");
		script.splashFxPrefab = Fx("SplashFx");
		// A prefab whose trail child lasts one second and is tinted half transparent through
		// _TintColor.
		script.iceFx = Engine.Prefab(Make("IceFx", Vector3.zero));
		GameObject trail = Make("Trail", Vector3.zero, script.iceFx);
		trail.AddComponent<TrailRenderer>().time = 1;
		trail.renderer.material.SetColor("_TintColor", new Color(1, 1, 1, 0.5f));
		trail.AddComponent<TrailDiminisher>();
		script.winDummy = Engine.Prefab(Make("WinDummy", Vector3.zero));
		script.winDummy.AddComponent<WinAnimComplete>();
		// Win plays on start and sends OnWinAnimComplete after one second. TeleportDummy plays
		// Teleport1 on start, with its event at 0.7 s, while Teleport2 waits to be played.
		Clip(script.winDummy, "Win", 1, "OnWinAnimComplete", true);
		script.teleportDummy = Engine.Prefab(Make("TeleportDummy", Vector3.zero));
		script.teleportDummy.AddComponent<TeleportAnimEvents>();
		Clip(script.teleportDummy, "Teleport1", 0.7f, "OnTeleport1AnimComplete", true);
		Clip(script.teleportDummy, "Teleport2", 0.7f, "OnTeleport2AnimComplete");
		return box;
	}

	static T Gui<T>(string name, float left, float top, float right) where T : Component
	{
		// The fields are set by name through reflection. If T has no offsetPosition or
		// relativeSize field, GetField gives null and SetValue throws; guiStyle is optional.
		T gui = Make(name, Vector3.zero).AddComponent<T>();
		// Every on-screen control sits in the top fifth of the screen, where a touch is not a tap.
		typeof(T).GetField("offsetPosition").SetValue(gui, new Vector4(left, top, right, 0));
		// Every control gets the same relativeSize of (0.3, 0.08).
		typeof(T).GetField("relativeSize").SetValue(gui, new Vector2(0.3f, 0.08f));
		System.Reflection.FieldInfo style = typeof(T).GetField("guiStyle");
		if (style != null) style.SetValue(gui, new GUIStyle());
		return gui;
	}

	// A level from a text map: one character a cell, rows from north to south, columns west to east.
	public static void Level(string levelName, string map, string nextLevel, bool final)
	{
		// Carriage returns are removed and blank lines at either end are trimmed. Rows may differ
		// in length, and width becomes the length of the longest.
		string[] rows = map.Replace("\r", "").Trim('\n').Split('\n');
		int depth = rows.Length, width = 0;
		// '=' bridges and plain crystals share Bridges; '[' and ']' bridges go under BridgesOne
		// and BridgesTwo for the dual switch.
		GameObject bridge = Make("Bridges", Vector3.zero), bridgeOne = Make("BridgesOne", Vector3.zero), bridgeTwo = Make("BridgesTwo", Vector3.zero);
		Dictionary<char, PortalTile> portals = new Dictionary<char, PortalTile>();
		GameObject box = null;
		for (int r = 0; r < depth; r++) {
			width = System.Math.Max(width, rows[r].Length);
			for (int c = 0; c < rows[r].Length; c++) {
				char ch = rows[r][c];
				// Row 0 is the northmost row and gets the largest z: in the six-row
				// OrientationMap, the S in row 0, column 6 lands at (6, 0, 5). Objects standing on
				// a cell go one unit above it.
				Vector3 cell = new Vector3(c, 0, depth - 1 - r), above = cell + Vector3.up;
				switch (ch) {
				case ',':
					Tile("Banana", cell).AddComponent<BananaTile>().materials = Tints("banana", 0.9f, 0.85f, 0.3f);
					break;
				case 'I':
					Tile("Ice", cell, "Ice").AddComponent<IceTile>().materials = Tints("ice", 0.8f, 0.9f, 1);
					break;
				case 'S':
					GameObject stone = Make("StoneModel", cell, Tile("Stone", cell, "Stone"));
					stone.AddComponent<Renderer>();
					stone.AddComponent<StoneTile>().materials = Tints("stone", 0.5f, 0.5f, 0.5f);
					// The stone's renderer, script and Crumble clip sit on a StoneModel child.
					// Setting clip lets a plain Play() start Crumble, which sends RemoveSelf at
					// its end, but nothing plays it automatically.
					Clip(stone, "Crumble", 1, "RemoveSelf").clip = "Crumble";
					break;
				case '~':
					Tile("Puddle", cell, "Slippery").AddComponent<Puddle>().materials = Tints("puddle", 0.3f, 0.5f, 0.9f);
					break;
				case 'X':
					// The goal is a tagged tile with no script of its own.
					Tile("Goal", cell, "Goal", null, Tint("goal", 1, 0.9f, 0.2f));
					break;
				case 'C':
					Crystal(above, bridge);
					break;
				case 'D':
					DualSwitch(above, bridgeOne, bridgeTwo);
					break;
				case '=':
				case '[':
				case ']':
					Tile(ch == '=' ? "Bridge" : "Bridge" + (ch == '[' ? "One" : "Two"), cell, "Untagged", ch == '=' ? bridge : ch == '[' ? bridgeOne : bridgeTwo,
						ch == '=' ? Tint("bridge", 0.2f, 0.9f, 0.9f) : ch == '[' ? Tint("bridge one", 1, 0.5f, 0.1f) : Tint("bridge two", 0.6f, 0.2f, 0.9f));
					break;
				// A space leaves a hole, with no tile at all.
				case ' ':
					break;
				default:
					if (ch >= '1' && ch <= '9') {
						PortalTile portal = Tile("Portal" + ch, cell, "Portal").AddComponent<PortalTile>();
						portal.materials = Tints("portal", 0.7f, 0.3f, 1);
						PortalTile partner;
						// Equal digits pair up, and the second one links both ways. A third of the
						// same digit links with the second, while the first keeps pointing at the
						// second. A digit seen only once has no partner.
						if (portals.TryGetValue(ch, out partner)) {
							portal.partnerPortal = partner.gameObject;
							partner.partnerPortal = portal.gameObject;
						}
						portals[ch] = portal;
						break;
					}
					// Any other character gets grass, including '.', unknown characters and every
					// object letter; an object then stands one cell up.
					Grass(cell);
					if (ch == '#') {
						Tile("Block", above);
					} else if ("><^v".IndexOf(ch) >= 0) {
						GameObject water = Make("Water", above, null, "Water");
						Solid(water, 0.1f, true);
						// Arrows face their direction on the map: '^' is north, +z, because rows
						// run north to south, and 'v' is south.
						water.transform.forward = ch == '>' ? new Vector3(1, 0, 0) : ch == '<' ? new Vector3(-1, 0, 0) : ch == '^' ? new Vector3(0, 0, 1) : new Vector3(0, 0, -1);
					} else if (ch == 'H') {
						Hydrant(above);
					} else if (ch == 'N') {
						Snail(above);
					} else if ("BPQ".IndexOf(ch) >= 0) {
						// If the map has several boxes, the last one read is the one used below.
						box = Box(above, ch);
					}
					break;
				}
			}
		}

		// The map's centre: OrientationMap, 9 wide and 6 deep, gives (4, 0, 2.5).
		Vector3 middle = new Vector3((width - 1) / 2f, 0, (depth - 1) / 2f);
		// The camera starts 4 west, 5 up and 4 south of the box, or of the centre when there is no
		// box. Only a B box gets a FollowCam.
		GameObject camera = MainCamera((box == null ? middle : box.transform.position) + new Vector3(-4, 5, -4));
		if (box != null && box.GetComponent(typeof(BoxController)) != null) {
			FollowCam follow = camera.AddComponent<FollowCam>();
			follow.followObject = box;
			follow.listener = Make("Listener", box.transform.position);
		}
		LevelInfo info = Make("_LevelInfo", Vector3.zero).AddComponent<LevelInfo>();
		info.nextLevel = nextLevel;
		// The pause control's object also serves as the level's movesGUI.
		info.movesGUI = Gui<guiPause>("guiPause", 0, 0.02f, 0.02f).gameObject;
		Gui<guiReset>("guiReset", 0.02f, 0.02f, 0);
		Gui<ResetButtonGui>("ResetButtonGui", 0.02f, 0.12f, 0);
		info.scoreGUI = Make("ScoreGUI", Vector3.zero);
		StarRow(info.scoreGUI, new Vector3(-1, 1, 0));
		Button<btnContinue>("Continue", new Vector3(0, 0, 0), info.scoreGUI);
		// Retry and Next pass "reset" and "next" as levelToLoad; Quit passes the title scene's
		// name.
		Button<btnloadViaLevelInfo>("Retry", new Vector3(-2, 0, 0), info.scoreGUI).levelToLoad = "reset";
		Button<btnloadViaLevelInfoCONTINUE>("Next", new Vector3(2, 0, 0), info.scoreGUI).levelToLoad = "next";
		info.pauseGUI = Make("PauseGUI", Vector3.zero);
		Button<btnResume>("Resume", new Vector3(0, 0, 0), info.pauseGUI);
		Button<btnloadViaLevelInfo>("Quit", new Vector3(0, -1, 0), info.pauseGUI).levelToLoad = "_TitleScreen";
		Gui<guiText>("guiText", 0.35f, 0.02f, 0).text = levelName;
		Gui<guiTexture>("guiTexture", 0.7f, 0.02f, 0).texture = new Texture2D(1, 1) { name = "logo" };
		GameObject fps = Gui<guiText>("FPS", 0.02f, 0.12f, 0).gameObject;
		fps.GetComponent(typeof(guiText)).SendMessage("SetText", "60 FPS");
		// The FPS text starts inactive, and FpsDisplay holds a reference to it.
		fps.SetActive(false);
		Make("FpsDisplay", Vector3.zero).AddComponent<FpsDisplay>().FpsGuiObject = fps;
		Make("TouchControls", Vector3.zero).AddComponent<PlatformDisable>().targetPlatform = PlatformType.TOUCH;
		MusicKillerRestorer restorer = Make("MusicRestorer", Vector3.zero).AddComponent<MusicKillerRestorer>();
		// The final level fades the music out on load and adds FinalMusic; the other levels fade
		// it in.
		restorer.fadeInOnLoad = !final;
		restorer.fadeOutOnLoad = final;
		if (final) {
			GameObject finalMusic = Make("FinalMusic", Vector3.zero, null, "FinalMusic");
			finalMusic.AddComponent<AudioSource>();
			finalMusic.AddComponent<FinalMusic>();
		}
		Make("Island", middle + new Vector3(0, -3, 12)).AddComponent<BGisland>();
		Make("Planet", middle + new Vector3(0, 8, 20)).AddComponent<BGplanetRotation>();
		GameObject sky = Make("Background", middle + new Vector3(0, 0, 30));
		sky.AddComponent<Renderer>();
		BackgroundColourCycle cycle = sky.AddComponent<BackgroundColourCycle>();
		cycle.materials = new[] { Tint("dawn", 1, 0.7f, 0.5f), Tint("day", 0.5f, 0.8f, 1) };
		// Starts on the second material, day.
		cycle.materialIndex = 1;
		Make("Billboard", middle + new Vector3(0, 4, 10)).AddComponent<Bilboard>();
		GameObject cloud = Make("Cloud", middle + new Vector3(0, 6, 8));
		cloud.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) } };
		cloud.AddComponent<MeshWobble>();
		GameObject sea = Make("Sea", middle + new Vector3(0, -2, 0));
		sea.AddComponent<Renderer>();
		sea.AddComponent<TextureSlide>().scrollSpeed = new Vector2(0.05f, 0.02f);
		// A Kill-tagged trigger slab 5 below the centre that reaches 10 cells beyond the map on
		// each side: for a 9 by 6 map it is 29 by 26.
		Solid(Make("Kill", middle + new Vector3(0, -5, 0), null, "Kill"), 1, true).size = new Vector3(width + 20, 1, depth + 20);
	}
}
