// The game's levels, built in code as the host's stand-in for Unity's scene files: only the objects,
// components and inspector values that the scripts look up. Art is blank: empty named textures,
// and box meshes where something is stood on, hit or tapped.
using UnityEngine;

/// <summary>
/// Each level is a builder that Engine.LoadNow runs. Objects made with new GameObject join the
/// scene, while those passed to Engine.Template leave the scene list and only serve as originals
/// for copies. Because of that, LoadNow's wake-up pass after the builder skips their scripts.
/// </summary>
public static class Levels
{
	/// <summary>Layer of the UI's tappable meshes, seen through the UICamera.</summary>
	public const int uUiLayer = 8;
	/// <summary>Road pieces' walking surface, in road-local y.</summary>
	const float fSurface = -1.95f;

	public static void Register()
	{
		// Program.Start builds UI_loading at once, and every other name here is built only when a
		// load asks for it. A name missing from this list only prints Engine's build-settings
		// message.
		Engine.RegisterLevel("UI_loading", UI_loading);
		Engine.RegisterLevel("GameScene", GameScene);
		Engine.RegisterLevel("UI_start_2D", UI_start_2D);
		Engine.RegisterLevel("UI_setting_2D", UI_setting_2D);
		Engine.RegisterLevel("UI_store_2D", UI_store_2D);
		Engine.RegisterLevel("UI_stats_2D", UI_stats_2D);
		Engine.RegisterLevel("UI_objective_2D", UI_objective_2D);
		Engine.RegisterLevel("UI_help_2D", UI_help_2D);
		Engine.RegisterLevel("UI_pause_2D", UI_pause_2D);
		Engine.RegisterLevel("UI_dead_2D", UI_dead_2D);
	}

	/// <summary>
	/// A null parent makes the object a scene root; otherwise fX, fY and fZ are local to the
	/// parent, so children made with 0, 0, 0 sit at their parent's origin.
	/// </summary>
	public static GameObject Obj(string sName, GameObject parent, float fX, float fY, float fZ)
	{
		GameObject go = new GameObject(sName);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(fX, fY, fZ);
		return go;
	}
	public static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	/// <summary>A blank box mesh in the object's local space.</summary>
	public static GameObject Box(GameObject go, Vector3 vCenter, Vector3 vSize)
	{
		// Returns the object it was given, so calls nest, as in Look(Floor(Obj("wudi", ...)),
		// "wudi").
		Add<MeshFilter>(go).mesh = new Mesh { center = vCenter, size = vSize };
		return go;
	}
	public static Renderer Look(GameObject go, string sTexture)
	{
		Renderer r = Add<Renderer>(go);
		// Only the texture's name tells objects apart, and Program's tree command prints it as
		// tex=.
		r.material.mainTexture = new Texture2D(sTexture);
		return r;
	}
	public static GUITexture Gui(GameObject go, string sTexture, float fX, float fY, float fWidth, float fHeight)
	{
		GUITexture g = Add<GUITexture>(go);
		g.texture = new Texture2D(sTexture);
		// The inset is in pixels, offset from the object's own position, which a GUITexture reads
		// as fractions of the screen. With the object at 0, 0, an inset of 20, 490 starts 20
		// pixels from the left and 490 up.
		g.pixelInset = new Rect(fX, fY, fWidth, fHeight);
		return g;
	}
	/// <summary>A floor box filling one road cell below the walking surface.</summary>
	static GameObject Floor(GameObject go) { return Box(go, new Vector3(0, fSurface - 0.5f, 0), new Vector3(3, 1, 3)); }

	static void UI_loading()
	{
		Add<Loading>(Obj("Loading", null, 0, 0, 0));
	}

	/// <summary>
	/// Several steps rely on earlier ones: the runner texture and the guide prompts are looked up
	/// by path. Those objects must already exist with their names before the lookups run.
	/// </summary>
	static void GameScene()
	{
		GameObject player = Obj("Player", null, 0, -2.0116f, 0);
		CharacterController controller = Add<CharacterController>(player);
		controller.radius = 0.5f;
		controller.height = 2.19f;
		// The capsule's bottom is 1.106575 - 2.19 / 2 = 0.011575 above the root. With the root at
		// y -2.0116 it is at about -2.0, level with the top of StartFloor's box.
		controller.center = new Vector3(0, 1.106575f, 0);
		GameObject runner = Obj("runner", player, 0, 0, 0);
		// The clips sit on the runner child, not the root; man.animationTarget points at them, and
		// Program.Status prints whichever one is playing.
		Animation clips = Add<Animation>(runner);
		clips.AddClip("run", 0.8f);
		clips.AddClip("jump", 1f);
		clips.AddClip("slip", 0.8f);
		clips.AddClip("slowdown", 0.6f);
		clips.AddClip("dead", 1f);
		Add<PlayerTest>(runner);
		// This grandchild, also named runner, carries the renderer, and it is the one the path
		// /Player/runner/runner finds further down.
		Look(Obj("runner", runner, 0, 0, -0.3224705f), "runner");
		GameObject effect = Obj("effect", player, 0, 0, 0);
		Look(effect, "effect_0");
		Animation2D sheet = Add<Animation2D>(effect);
		sheet.fps = 0.1f;
		PlaneAnimation3D plane = Add<PlaneAnimation3D>(effect);
		plane.aFrameTextures = new Texture2D[4];
		for (int i = 0; i < 4; i++) plane.aFrameTextures[i] = new Texture2D("effect_" + i);
		plane.asSpriteAction = new[] { "0,3,0" };
		plane.fPlaySpeed = 0.1f;
		plane.bPlaying = true;
		plane.bLoop = true;
		GameObject selfCamera = Obj("SelfCamera", player, 0, 2.2f, -3);
		Camera selfCam = Add<Camera>(selfCamera);
		Add<SelfCameraControl>(selfCamera);
		Add<ShakeEffect>(selfCamera);
		// ControlMan gets its clips and self camera here; its follow camera and shadow are handed
		// over further down, once they are made.
		ControlMan man = Add<ControlMan>(player);
		man.animationTarget = clips;
		man.Camera_Self = selfCam;
		man.jumpFireSpeed = 20;
		man.fJumpSpeed = 0;
		man.fSlipSpeed = 0;
		man.fAddSpeed = 10;
		man.sFallDownParticle = Add<ParticleSystem>(Obj("falldown", player, 0, 0, 0));
		// The crack particle hangs on the self camera, 0.013 ahead of it, while the other
		// particles ride with the player.
		man.sCrackParticle = Add<ParticleSystem>(Obj("crack", selfCamera, 0, 0, 0.013f));
		man.sEatItemParticle = Add<ParticleSystem>(Obj("eatitem", player, 0, 1, 0));
		man.sMagnetParticle = Add<ParticleSystem>(Obj("magnet", player, 0, 1, 0));
		man.sDeadParticle = Add<ParticleSystem>(Obj("dead", player, 0, 1, 0));
		// The path must match the names given above, and the inner runner must already have its
		// Look, for this texture to be found.
		man.playerOrignalMaterial = (Texture2D)GameObject.Find("/Player/runner/runner").renderer.material.mainTexture;
		man.powerMaterial = new Texture2D("runner_power");

		GameObject mainLogicGo = Obj("MainLogic", null, 0, 0, 0);
		MainLogic logic = Add<MainLogic>(mainLogicGo);
		logic.afItemElapseTime = new float[6];
		logic.aSfx = new AudioSource[18];
		for (int i = 0; i < 18; i++) logic.aSfx[i] = Add<AudioSource>(Obj("sfx" + i, mainLogicGo, 0, 0, 0));
		// Making the template before adding GameData still keeps the object out of the scene.
		// Program.Status finds the running copy as /GameData(Clone), the name Engine's copy gives
		// it.
		GameObject gameData = Engine.Template(new GameObject("GameData"));
		Add<GameData>(gameData);
		logic.GameData_pre = gameData;
		GameObject bgMusic = Engine.Template(new GameObject("BgMusic"));
		Add<AudioSource>(bgMusic);
		logic.BgMusic_prefab = bgMusic;
		logic.Road = RoadPrefab();
		GameObject remind = new GameObject("DistanceNumRemind");
		Add<distanceNumRemind>(remind).DistanceNum = SpriteDigit("num_sprite", "num_sprite", 11);
		logic.DistanceNumRemind = Engine.Template(remind);
		GameObject board = new GameObject("boardremind");
		// The x inset of -120 is half the 240 width, so the board is centred on its object's x.
		Gui(board, "boardremind", -120, 300, 240, 80);
		Add<UIBoardMove>(board);
		logic.boardremind_prefab = Engine.Template(board);

		GameObject followCamera = Obj("FollowCamera", null, 0, 1, -4);
		Camera followCam = Add<Camera>(followCamera);
		followCam.enabled = false;
		Add<CameraControl>(followCamera).selfCamera = selfCam;
		man.Camera_Follow = followCam;

		GameObject uiCamera = Obj("UICamera", null, 0, 0, 0);
		Add<Camera>(uiCamera);
		// Program's tree command finds this camera by the name UICamera to place UI-layer objects
		// on screen.
		Add<UiCameraPositionAdjust>(uiCamera);

		GameObject crack = Obj("CrackEffect", null, 0, 0, 0);
		Look(crack, "crack");
		Add<CrackEffect>(crack);
		// At y -1.94 the shadow sits 0.01 above the road surface of -1.95.
		GameObject shadow = Obj("shadow", null, 0, -1.94f, 0);
		Look(shadow, "shadow");
		Add<ShadowManager>(shadow);
		man.sShadow = shadow;
		// A GUIText is added next to Fps on the same object; at 0.02, 0.98 of the screen it sits
		// by the top left corner.
		Add<Fps>(Obj("FPS", null, 0.02f, 0.98f, 0)).gameObject.AddComponent(typeof(GUIText));

		GameObject gameUI = Obj("GameUI", null, 0, 0, 0);
		// On the 480 by 854 screen that Engine.Reset sets, 420 to 470 across and 790 to 840 up
		// puts this button near the top right.
		logic.pPauseBtn = GuiButton(gameUI, "pause_btn", 420, 790, 50, 50);
		Add<GuiAutoPosition>(Gui(Obj("coinvalue_bar", gameUI, 0, 0, 0), "coinvalue_bar", 20, 490, 16, 1).gameObject);
		// The top piece is centred over the bar: 14 + 28 / 2 = 28 = 20 + 16 / 2.
		Add<GuiAutoPosition>(Gui(Obj("coinvalue_bar_top", gameUI, 0, 0, 0), "coinvalue_bar_top", 14, 490, 28, 12).gameObject);
		Add<CoinNum>(Obj("asCoinNum", gameUI, 0, 0, 0)).DistanceNum = SpriteDigit("num_sprite", "num_sprite", 11);
		Add<distanceNum>(Obj("asDistanceNum", gameUI, 0, 0, 0)).DistanceNum = SpriteDigit("num_sprite", "num_sprite", 11);
		// Hides every GameUI child made so far, so the bars and numbers start hidden like the
		// pause button; the GameUI root itself stays active.
		foreach (Transform t in gameUI.transform) t.gameObject.active = false;
		GameObject itemUI = Obj("ItemUI", null, 0, 0, 0);
		GuiButton(itemUI, "startSpeedUp_btn", 20, 120, 80, 80);
		// The two item buttons mirror each other: one sits 20 pixels from the left edge, the other
		// 480 - 460 = 20 from the right. They are not GameUI children, so the loop above leaves
		// them alone; GuiButton has already made them inactive.
		GuiButton(itemUI, "relive_btn", 380, 120, 80, 80);
		Add<GuiAutoPosition>(logic.pPauseBtn);

		// AchieveMentMove rests the bar at inset 380 and hides it at 480; at 0.45 of the screen's
		// height the one is near the top and the other above it.
		GameObject achievement = Obj("achievement", null, 0, 0.45f, 0);
		Add<AchievementBoard>(achievement);
		Add<AchieveMentMove>(Gui(Obj("achievementboard_bar", achievement, 0, 0, 0), "achievementboard_bar", 40, 380, 400, 80).gameObject);
		for (int i = 0; i < 4; i++) Add<AchieveMentItemMove>(Gui(Obj("achievementboard_" + i, achievement, 0, 0, 0), "achievementboard_" + i, 50, 390, 60, 60).gameObject);
		GameObject text = Obj("text", achievement, 0, 0, 0);
		// The 400-wide bar spans 40 to 440, centred on the 480-wide screen. Each icon starts 10
		// pixels inside it at 50, 390, and each text starts at 110, where the 60-wide icon ends.
		// The four icons share one inset, as do the 24 texts named 1 to 24.
		for (int i = 1; i <= 24; i++) Gui(Obj("" + i, text, 0, 0, 0), "achievement_text_" + i, 110, 390, 300, 60);

		GameObject guideUI = Obj("GuideUI", null, 0, 0, 0);
		// All nine prompts share one inset: 90 + 300 + 90 = 480, so each is centred across the
		// screen.
		for (int i = 1; i <= 9; i++) Gui(Obj("help" + i, guideUI, 0, 0, 0), "help" + i, 90, 300, 300, 200);
		// The swipe prompts move the way they show: help6 left, help7 right, help8 up, help9 down.
		Add<GuideGuiMove>(GameObject.Find("/GuideUI/help6")).bMoveLeft = true;
		Add<GuideGuiMove>(GameObject.Find("/GuideUI/help7")).bMoveRight = true;
		Add<GuideGuiMove>(GameObject.Find("/GuideUI/help8")).bMoveUp = true;
		Add<GuideGuiMove>(GameObject.Find("/GuideUI/help9")).bMoveDown = true;

		Add<LoadXml>(Obj("LoadXmlObj", null, 0, 0, 0));

		// The static start floor, a little below the roads, so that the first road built on it is
		// the one stood on and counted.
		GameObject startFloor = Box(Obj("StartFloor", null, 0, 0, 0), new Vector3(0, -2.5f, 0), new Vector3(3, 1, 3));
		// The MeshCollider takes the box as its shape; its top is at -2.5 + 0.5 = -2.0, 0.05 below
		// the roads' surface.
		Add<MeshCollider>(startFloor);
		logic.currentRunRoad = startFloor;
	}

	/// <summary>A GUITexture button, inactive until a run shows it, that reports its taps to its own ButtonAction.</summary>
	static GameObject GuiButton(GameObject parent, string sName, float fX, float fY, float fWidth, float fHeight)
	{
		GameObject go = Obj(sName, parent, 0, 0, 0);
		// The name and the texture both take sName, and the pressed texture adds _press, as in
		// pause_btn and pause_btn_press.
		Gui(go, sName, fX, fY, fWidth, fHeight);
		button pButton = Add<button>(go);
		pButton.pressedTexture = new Texture2D(sName + "_press");
		Add<ButtonAction>(go);
		pButton.sender = go;
		go.active = false;
		return go;
	}

	/// <summary>MainLogic's Road: a CreateRoad with its pieces, corners, coin and items.</summary>
	static GameObject RoadPrefab()
	{
		GameObject road = Engine.Template(new GameObject("Road"));
		CreateRoad create = Add<CreateRoad>(road);
		create.aStraightWay = new GameObject[10];
		// ToString("00") pads the number: i = 0 gives straightway_01 and i = 9 gives
		// straightway_10.
		for (int i = 0; i < 10; i++) create.aStraightWay[i] = Piece("straightway_" + (i + 1).ToString("00"));
		create.aBlockWay = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject piece = Piece("blockway_" + (i + 1).ToString("00"));
			// On blockway_01 and _02 a 0.5-high bar stands on the surface, from -1.95 to -1.45,
			// and is 0.5 deep. On _03 and _04 the block_s box spans -2.45 to -1.95, its top level
			// with the surface, and is 1 deep.
			if (i < 2) Box(Obj("block", piece, 0, 0, 0), new Vector3(0, fSurface + 0.25f, 0), new Vector3(3, 0.5f, 0.5f));
			else Box(Obj("block_s", piece, 0, 0, 0), new Vector3(0, fSurface - 0.5f, 0), new Vector3(3, 1, 1));
			Animated<BlockAndHoleAnimation>(Obj("animation", piece, 0, 0, 0), "block_animation");
			// Template runs again because it marks only the children present when it is called,
			// and block and animation were added after Piece's call.
			create.aBlockWay[i] = Engine.Template(piece);
		}
		create.aHoleWay = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject piece = Engine.Template(new GameObject("holeway_" + (i + 1).ToString("00")));
			// Unlike Piece, a hole piece keeps its floor box and texture on a child named wudi,
			// and the piece itself has neither.
			Look(Floor(Obj("wudi", piece, 0, 0, 0)), "wudi");
			Rails(piece);
			Obj("none", piece, 0, 0, 0);
			create.aHoleWay[i] = Engine.Template(piece);
		}
		create.LeftCorner = Corner("LeftCorner");
		create.TCorner = Corner("TCorner");
		GameObject coin = Engine.Template(new GameObject("Coin"));
		Look(coin, "coin");
		Add<CoinCollide>(coin).SmallCoin = SmallCoin();
		create.Coin = coin;
		// The line after this reaches BigCoinItemCollide at index 1, so item_bigcoin must keep
		// that place if the order changes.
		create.aItem = new GameObject[] { Item<MagnetItemCollide>("item_magnet"), Item<BigCoinItemCollide>("item_bigcoin"),
			Item<HideItemCollide>("item_hide"), Item<SpeedUpItemCollide>("item_speedup"), Item<DoubleCoinCollide>("item_doublecoin") };
		((BigCoinItemCollide)create.aItem[1].GetComponent(typeof(BigCoinItemCollide))).uBigCoinLevel = 1;
		return road;
	}
	/// <summary>A script that plays its object's one clip when the runner comes near.</summary>
	static void Animated<T>(GameObject go, string sClip) where T : Component
	{
		Add<Animation>(go).AddClip(sClip, 1);
		Add<T>(go);
	}
	/// <summary>A GUITexture digit: a UISprite2D with uCount frames sTexture_0 to _9, then _m.</summary>
	static GameObject SpriteDigit(string sName, string sTexture, int uCount)
	{
		GameObject digit = new GameObject(sName);
		// The GUITexture starts on frame _0 with a zero-size inset.
		Gui(digit, sTexture + "_0", 0, 0, 0, 0);
		UISprite2D sprite = Add<UISprite2D>(digit);
		sprite.aFrameTextures = new Texture2D[uCount];
		// Frame i is named by i below 10 and by m from 10 on. So 11 frames give num_sprite_0 to
		// num_sprite_9 then num_sprite_m, and 10 frames give countdown_0 to countdown_9 with no m.
		// Any count above 11 repeats m.
		for (int i = 0; i < uCount; i++) sprite.aFrameTextures[i] = new Texture2D(sTexture + "_" + (i < 10 ? "" + i : "m"));
		return Engine.Template(digit);
	}
	static GameObject Piece(string sName)
	{
		GameObject piece = Engine.Template(new GameObject(sName));
		Floor(piece);
		Look(piece, sName);
		Rails(piece);
		return piece;
	}
	/// <summary>Side rails along a cell, tall enough that no jump clears them: they keep a sideways nudge on the road.</summary>
	static void Rails(GameObject piece)
	{
		// Each rail is 0.5 wide at x ±1.75, so it spans 1.5 to 2.0, just past the 3-wide floor's
		// edge at 1.5. It rises 3 from the surface, from -1.95 to 1.05.
		Box(Obj("rail", piece, -1.75f, 0, 0), new Vector3(0, fSurface + 1.5f, 0), new Vector3(0.5f, 3, 3));
		Box(Obj("rail", piece, 1.75f, 0, 0), new Vector3(0, fSurface + 1.5f, 0), new Vector3(0.5f, 3, 3));
	}
	/// <summary>A corner cell with a wall ahead; its exit and top are what its mirror flips.</summary>
	static GameObject Corner(string sName)
	{
		GameObject corner = Engine.Template(new GameObject(sName));
		// The floor reaches under the wall, so that the downward probe of a runner stopped
		// against the wall still finds the corner and turns it.
		Box(corner, new Vector3(0, fSurface - 0.5f, 0.5f), new Vector3(3, 1, 4));
		Look(corner, sName);
		// The wall spans z 1.5 to 2.5 and y -1.95 to 1.05; the floor box reaches from z -1.5 to
		// 2.5 and lies under all of it.
		Animated<WallAnimation>(Box(Obj("wall", corner, 0, 0, 0), new Vector3(0, fSurface + 1.5f, 2), new Vector3(3, 3, 1)), "wall_animation");
		Obj("top", corner, 0, 0, 0);
		Obj("exit", corner, 0, 0, 0);
		// Templating again marks the wall, top and exit children that were added after the first
		// call.
		return Engine.Template(corner);
	}
	static GameObject Item<T>(string sName) where T : Component
	{
		GameObject item = Engine.Template(new GameObject(sName));
		Look(item, sName);
		Add<T>(item);
		return item;
	}
	static GameObject SmallCoin()
	{
		GameObject small = Engine.Template(new GameObject("SmallCoin"));
		Gui(small, "smallcoin", 0, 0, 0, 0);
		Add<SmallCoinMove>(small);
		return small;
	}

	/// <summary>A UI screen's root with its script and UiPositionAdjust; returns its Group.</summary>
	static GameObject Screen<T>(string sName, out T script) where T : Component
	{
		GameObject root = Obj(sName, null, 0, 0, 0);
		script = Add<T>(root);
		Add<UiPositionAdjust>(root);
		// UiPositionAdjust holds the root at height 0.8 while the UICamera follows the runner's
		// camera at height 0: the group sits 0.8 below its root, in the camera's view.
		return Obj("Group", root, 0, -0.8f, 0);
	}
	/// <summary>A digit: a Number3D with 12 cells, named for what they show.</summary>
	public static GameObject Digit(string sName)
	{
		GameObject digit = new GameObject(sName);
		Number3D number = Add<Number3D>(digit);
		number.aNumCell = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			// Indices 0 to 9 name the digit cells, 10 is comma and 11 is blank. Digit("num")
			// therefore gives textures num_0 to num_9, num_comma and num_blank.
			string sCell = i < 10 ? "" + i : i == 10 ? "comma" : "blank";
			number.aNumCell[i] = Obj(sCell, digit, 0, 0, 0);
			Look(number.aNumCell[i], sName + "_" + sCell);
		}
		// The cells are children by now, so this one Template call marks all twelve.
		return Engine.Template(digit);
	}

	static void UI_start_2D()
	{
		GameObject group = Screen("UI_start", out UI_start start);
		// Positions are local to the Group. A button box is 0.1 wide, so the row at y -0.12 with
		// 0.12 spacing leaves 0.02 gaps, and the two buttons at y -0.24 sit at ±0.06, under those
		// gaps.
		Button(group, "UI_start_2D_start_btn", 0, 0.05f);
		Button(group, "UI_start_2D_help_btn", -0.12f, -0.12f);
		Button(group, "UI_start_2D_high_score_btn", 0, -0.12f);
		Button(group, "UI_start_2D_setting_btn", 0.12f, -0.12f);
		Button(group, "UI_start_2D_store_btn", -0.06f, -0.24f);
		Button(group, "UI_start_2D_success_btn", 0.06f, -0.24f);
	}
	/// <summary>A 3D button: "normal" and "press" children with blank box meshes on the UI layer.</summary>
	public static GameObject Button(GameObject parent, string sName, float fX, float fY)
	{
		GameObject button = Obj(sName, parent, fX, fY, 0);
		foreach (string sState in new[] { "normal", "press" })
		{
			GameObject state = Box(Obj(sState, button, 0, 0, 0), Vector3.zero, new Vector3(0.1f, 0.06f, 0.01f));
			// Program's tree command prints a screen position only for objects on this layer that
			// also carry a Collider.
			state.layer = uUiLayer;
			Look(state, sName + "_" + sState);
		}
		return button;
	}

	static void UI_setting_2D()
	{
		GameObject group = Screen("UI_setting", out UI_setting setting);
		Button(group, "UI_setting_music_btn", -0.1f, 0.2f);
		Button(group, "UI_setting_sound_btn", 0.1f, 0.2f);
		Button(group, "UI_setting_invert_x_btn", -0.1f, 0.1f);
		Button(group, "UI_setting_invert_y_btn", 0.1f, 0.1f);
		GameObject bar = Obj("UI_setting_loading_bar", group, 0, 0, 0);
		// The control sits 0.01 toward negative z from the track and has no box, so only the track
		// is on the UI layer.
		Look(Obj("loading_bar_control", bar, 0, 0, -0.01f), "loading_bar_control");
		GameObject track = Box(Obj("loading_bar", bar, 0, 0, 0), Vector3.zero, new Vector3(0.24f, 0.02f, 0.01f));
		track.layer = uUiLayer;
		Look(track, "loading_bar");
		Button(group, "UI_setting_low_press", -0.15f, -0.1f);
		Button(group, "UI_setting_high_press", 0.15f, -0.1f);
		Button(group, "UI_setting_back", 0, -0.25f);
	}

	static void UI_store_2D()
	{
		GameObject group = Screen("UI_store", out UI_store store);
		store.num_prefab = Digit("num");
		GameObject star = new GameObject("FiveStar");
		Look(Obj("normal", star, 0, 0, 0), "star_normal");
		Look(Obj("press", star, 0, 0, 0), "star_press");
		store.FiveStar = Engine.Template(star);
		string[] aItems = { "UI_store_2D_water_btn", "UI_store_2D_magnet_btn", "UI_store_2D_invisible_btn", "UI_store_2D_accele_btn",
			"UI_store_2D_water_cance_btn", "UI_store_2D_2nd_life", "UI_store_2D_boost_ahead" };
		// Seven rows run from y 0.2 down by 0.08 to -0.28, and with buttons 0.06 high that leaves
		// 0.02 between rows. The loop count must match aItems' length.
		for (int i = 0; i < 7; i++) Button(group, aItems[i], -0.12f, 0.2f - i * 0.08f);
		Button(group, "UI_store_2D_pay_icon", 0.15f, 0.3f);
		Look(Obj("UI_store_2D_confirm_window", group, 0, 0, -0.02f), "UI_store_2D_confirm_window");
		Button(group, "UI_store_2D_btn_yes", -0.06f, -0.05f);
		Button(group, "UI_store_2D_btn_no", 0.06f, -0.05f);
		Button(group, "UI_store_2D_btn_back", 0.15f, -0.3f);
	}

	static void UI_stats_2D()
	{
		GameObject group = Screen("UI_stats", out UI_stats stats);
		stats.num_glod_prefab = Digit("num_glod");
		Button(group, "UI_stats_2D_btn_back", 0, -0.3f);
	}

	static void UI_objective_2D()
	{
		GameObject group = Screen("UI_objective", out UI_objective objective);
		for (int i = 1; i <= 24; i++)
		{
			// The y is 0.2 - (i - 1) % 4 * 0.1: i = 1 gives 0.2, i = 4 gives -0.1, and i = 5
			// starts again at 0.2. The 24 cells are therefore six sets of four on the same four
			// spots.
			GameObject cell = Obj("UI_objective_2D_" + i, group, 0, 0.2f - (i - 1) % 4 * 0.1f, 0);
			Look(Obj("lock", cell, 0, 0, 0), "achievement_lock_" + i);
			Look(Obj("unlock", cell, 0, 0, 0), "achievement_unlock_" + i);
		}
		Button(group, "UI_objective_2D_left_arrow", -0.15f, -0.2f);
		Button(group, "UI_objective_2D_right_arrow", 0.15f, -0.2f);
		Button(group, "UI_objective_2D_btn_back", 0, -0.3f);
	}

	static void UI_help_2D()
	{
		GameObject group = Screen("UI_help", out UI_help help);
		Button(group, "UI_help_2D_btn_back", 0, -0.3f);
	}

	static void UI_pause_2D()
	{
		GameObject group = Screen("UI_pause", out UI_pause pause);
		// Digit makes a fresh template on each call, so store, pause and dead each hold their own
		// num template.
		pause.num_prefab = Digit("num");
		pause.num_glod_prefab = Digit("num_glod");
		GameObject countDown = new GameObject("CountDownNum");
		Add<CountDownNum>(countDown).DistanceNum = SpriteDigit("CountDownDigit", "countdown", 10);
		pause.CountDownNumPrefer = Engine.Template(countDown);
		Button(group, "UI_Pause_2D_resume_btn", 0, -0.1f);
		Button(group, "UI_Pause_2D_main_menu_btn", -0.12f, -0.22f);
		Button(group, "UI_Pause_2D_new_game_btn", 0.12f, -0.22f);
	}

	static void UI_dead_2D()
	{
		GameObject group = Screen("UI_dead", out UI_dead dead);
		dead.num_prefab = Digit("num");
		dead.num_glod_prefab = Digit("num_glod");
		Button(group, "UI_Dead_2D_run_again_btn", 0, -0.1f);
		Button(group, "UI_Dead_2D_main_menu_btn", -0.12f, -0.22f);
		Button(group, "UI_Dead_2D_store_btn", 0.12f, -0.22f);
	}
}
