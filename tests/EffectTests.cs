/*
 * Starts runs and menus through the Play harness and checks what the effect scripts show. This
 * covers the achievement board and its queue, the tutorial, the HUD digits and distance reminder,
 * camera zoom, follow and shake, UI tilt, the shadow, crack and obstacle animations, the slip
 * after a second crack, and sprite-sheet and plane frame animations. Run and Until step frames
 * toward a condition within a frame limit and return whether it held. Run(() => false, n) just
 * waits n frames.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
	static GUITexture Bar { get { return Play.Get<GUITexture>("/achievement/achievementboard_bar"); } }
	/// <summary>The textures that the UISprite2D digits under sParent show, as their last characters.</summary>
	static string SpriteDigits(string sParent)
	{
		string s = "";
		// Each texture name is kept from its twelfth character on, and the pieces are joined in
		// child order, so a row of digit sprites reads back as the string it displays.
		foreach (Transform t in Play.Obj(sParent).transform) s += ((GUITexture)t.GetComponent(typeof(GUITexture))).texture.name.Substring(11);
		return s;
	}

	/// <summary>Asserts that each GUITexture lies wholly on the screen (bShown) or wholly above its top edge.</summary>
	static void AssertOnScreen(bool bShown, params string[] aPaths)
	{
		foreach (string sPath in aPaths)
		{
			Rect r = Play.Get<GUITexture>(sPath).screenRect;
			// A hidden texture must have its lower edge at or above Screen.height. A texture that
			// straddles the top edge therefore fails in both modes.
			Assert.True(bShown ? r.y >= 0 && r.y + r.height <= Screen.height : r.y >= Screen.height, sPath);
		}
	}

	[Fact]
	public void AchievementsPopUpOneAtATimeSlideInHoldAndSlideOut()
	{
		Play play = Play.NewRun("total distance=10000");
		play.Frames(1);
		foreach (Transform t in Play.Obj("/achievement/text").transform) AssertOnScreen(false, "/achievement/text/" + t.name);
		AssertOnScreen(false, "/achievement/achievementboard_bar");
		// With a stored total of 10000, setting the run distance to 997 makes achievements 1 and 2
		// unlock together within 100 frames. Only 1 is shown, and 2 is counted in
		// uWaitShowAchievementNum.
		Play.Logic.uRunDistance = 997;
		Assert.True(play.Run(() => Play.Logic.bShowingAchievementBoard, 100));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement1"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement2"));
		Assert.Equal(1, Play.Logic.uWaitShowAchievementNum);
		Assert.True(Play.Shown("/achievement/text/1"));
		Assert.False(Play.Shown("/achievement/text/2"));
		Assert.True(Play.Shown("/achievement/achievementboard_1"));
		// The bar slides to pixelInset.y 380 within 30 frames and stays there for 85 more. It then
		// returns to 480 within 30. Two frames later the queued achievement 2 takes the place of 1
		// and the queue count drops to 0.
		Assert.True(play.Run(() => Bar.pixelInset.y == 380, 30));
		play.Run(() => false, 85);
		Assert.Equal(380, Bar.pixelInset.y);
		AssertOnScreen(true, "/achievement/achievementboard_bar", "/achievement/achievementboard_1", "/achievement/text/1");
		Assert.True(play.Run(() => Bar.pixelInset.y == 480, 30));
		play.Run(() => false, 2);
		Assert.True(Play.Shown("/achievement/text/2"));
		Assert.False(Play.Shown("/achievement/text/1"));
		Assert.Equal(0, Play.Logic.uWaitShowAchievementNum);
		// The second achievement gets its own slide and hold, and the board clears within 150
		// frames. One more frame lets the hidden positions settle before they are checked.
		Assert.True(play.Run(() => !Play.Logic.bShowingAchievementBoard, 5 * 30));
		play.Frames(1);
		AssertOnScreen(false, "/achievement/achievementboard_bar", "/achievement/achievementboard_1", "/achievement/text/2");
	}

	[Fact]
	public void AnAchievementUnlocksOnce()
	{
		Play play = Play.NewRun();
		// Unlocking 6 twice leaves a single entry waiting. The later call for 1 still leaves
		// achievement1 at 0, and after one frame 6 is the entry on the board.
		Play.Logic.newAchieveMent(6);
		Play.Logic.newAchieveMent(6);
		Assert.Equal(1, Play.Logic.uWaitShowAchievementNum);
		Play.Logic.newAchieveMent(1);
		Assert.Equal(0, PlayerPrefs.GetInt("achievement1"));
		play.Frames(1);
		Assert.True(Play.Shown("/achievement/text/6"));
		Assert.True(Play.Shown("/achievement/achievementboard_1"));
	}

	[Fact]
	public void TheTutorialRunsTheGuideRoadsAndPromptsUntilItsEnd()
	{
		Play play = Play.NewRun("isguide=1");
		// While isguide is 1, the runner's normal speed is 10 and the pause button is hidden.
		// After the guide ends, the speed is 15 and the pause button is shown.
		Assert.Equal(10, Play.Man.fNormalSpeed);
		Assert.False(Play.Shown("/GameUI/pause_btn"));
		Assert.True(play.Run(() => Play.Logic.bGuideGame, 150));
		Assert.True(play.Run(() => Play.Shown("/GuideUI/help1"), 100));
		Assert.True(play.Run(() => Play.Shown("/GuideUI/help9"), 400));
		float fY = Play.Get<GUITexture>("/GuideUI/help9").pixelInset.y;
		play.Run(() => false, 5);
		// Within 5 frames, help9's pixelInset.y must fall by more than 40 from its value when it
		// first appeared.
		Assert.True(Play.Get<GUITexture>("/GuideUI/help9").pixelInset.y < fY - 40);
		// The tutorial counts as finished once uGuideRunDistance reaches 870. A frame later
		// isguide is cleared and bGuideGame is false.
		Assert.True(play.Run(() => Play.Logic.uGuideRunDistance == 870, 2000));
		play.Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("isguide"));
		Assert.False(Play.Logic.bGuideGame);
		Assert.Equal(15, Play.Man.fNormalSpeed);
		Assert.True(Play.Shown("/GameUI/pause_btn"));
		Assert.False(Play.Shown("/GuideUI/help5"));
		Assert.StartsWith("guide/", ((CreateRoad)Play.Logic.currentRunRoad.GetComponent(typeof(CreateRoad))).MapName);
	}

	[Fact]
	public void TheHudShowsScoreCoinsTheDistanceReminderAndFps()
	{
		Play play = Play.NewRun();
		play.Frames(30);
		// Both counters are eight zero-padded digits, so a score of 1234 must read "00001234".
		Assert.Equal(((int)Play.Logic.uGameScore).ToString("00000000"), SpriteDigits("/GameUI/asDistanceNum"));
		Assert.Equal(Play.Get<GameData>("/GameData(Clone)").uGetCoinNum.ToString("00000000"), SpriteDigits("/GameUI/asCoinNum"));
		Assert.NotEmpty(Play.Get<GUIText>("/FPS").text);
		// At 294 the distance crosses the next reminder within 30 frames. The reminder reads
		// "00000300m", and both it and boardremind are gone 61 frames later.
		Play.Logic.uRunDistance = 294;
		Assert.True(play.Run(() => Play.Obj("/DistanceNumRemind(Clone)") != null, 30));
		play.Frames(1);
		Assert.Equal("00000300m", SpriteDigits("/DistanceNumRemind(Clone)"));
		Assert.NotNull(Play.Obj("/boardremind(Clone)"));
		play.Run(() => false, 61);
		Assert.Null(Play.Obj("/DistanceNumRemind(Clone)"));
		Assert.Null(Play.Obj("/boardremind(Clone)"));
	}

	[Fact]
	public void CamerasFollowZoomDipAndShake()
	{
		Play play = Play.NewRun();
		Camera self = Play.Get<Camera>("/Player/SelfCamera");
		// The self camera's field of view settles at 85 early in the run and is expected back at
		// 60 within 30 frames after the turn.
		Assert.True(play.Run(() => self.fieldOfView == 85, 30));
		Transform follow = Play.Obj("/FollowCamera").transform;
		// A downward swipe starts a slip. The follow camera is switched on and dips to y -1, and
		// once the slip ends it matches the self camera's height to three decimals.
		play.Swipe(0, -150);
		Assert.True(Play.Get<Camera>("/FollowCamera").enabled);
		Assert.True(play.Until(() => follow.position.y == -1, 30));
		Assert.True(play.Until(() => !Play.Man.bSlip, 60));
		Assert.Equal(self.transform.position.y, follow.position.y, 3);
		Assert.True(self.enabled);
		// A turn swipe only counts on a straight piece of new road more than 20 units before its
		// corner. The turn must then set the shake's bVibrate.
		Assert.True(play.Run(() => !Play.Man.bAlreadyTurn && Play.Man.cornerDistance > 20 && Play.Man.bTouchNewRoad, 300));
		play.SwipeTurn(1);
		Assert.True(Play.Get<ShakeEffect>("/Player/SelfCamera").bVibrate);
		Assert.True(play.Run(() => self.fieldOfView == 60, 30));
	}

	[Fact]
	public void TheUiTiltsWithTheDeviceAndTheInvertSettings()
	{
		Play play = new Play().Frames(32);
		Transform group = Play.Obj("/UI_start/Group").transform;
		// With the tilt set to "0.2 0.4", the group turns to 10 degrees. Inverting Y gives 5, and
		// also inverting X gives 355, which is -5 read in the 0 to 360 range that localEulerAngles
		// returns.
		play.Do("tilt 0.2 0.4");
		play.Frames(1);
		Assert.Equal(10, group.localEulerAngles.y, 3);
		Play.Logic.gameDataScript.bInvertY = 1;
		play.Frames(1);
		Assert.Equal(5, group.localEulerAngles.y, 3);
		Play.Logic.gameDataScript.bInvertX = 1;
		play.Frames(1);
		Assert.Equal(355, group.localEulerAngles.y, 3);
	}

	[Fact]
	public void ShadowCrackEffectAndObstacleAnimationsFollowTheRunner()
	{
		Play play = Play.NewRun();
		Play.Logic.uRunDistance = 1000;
		Transform shadow = Play.Obj("/shadow").transform;
		play.Frames(10);
		// The shadow keeps the runner's z, and after an upward swipe its x scale drops below 1
		// within 3 frames.
		Assert.Equal(Play.Player.position.z, shadow.position.z, 3);
		play.Swipe(0, 150);
		play.Frames(3);
		Assert.True(shadow.localScale.x < 1);
		float fCrackZ = Play.Obj("/CrackEffect").transform.localPosition.z;
		play.Frames(10);
		// The crack effect must move more than 4 units forward in z over 10 frames.
		Assert.True(Play.Obj("/CrackEffect").transform.localPosition.z > fCrackZ + 4);
		bool bWall = false, bBlock = false;
		// Each flag latches once its clip is seen playing. The non-short-circuit & runs both
		// Playing calls every frame, so the run stops once each clip has played at some point, not
		// necessarily in the same frame.
		play.Run(() => (bWall |= Playing("wall")) & (bBlock |= Playing("animation")), 900);
		Assert.True(bWall);
		Assert.True(bBlock);
	}
	/// <summary>Whether some road piece's child of that name plays its clip.</summary>
	static bool Playing(string sChild)
	{
		foreach (Transform child in Play.PieceChildren(sChild))
			if (child.gameObject.animation.isPlaying) return true;
		return false;
	}

	[Fact]
	public void ASecondCrackSlipsTheRunnerBackUntilTheRunEnds()
	{
		Play play = Play.NewRun();
		// The test waits for the first turn and then for a straight piece more than 25 units
		// before its corner. It then swipes one way and, 10 frames later, the other.
		play.Run(() => Play.Man.uTurning != 0, 100);
		Assert.True(play.Run(() => !Play.Man.bAlreadyTurn && Play.Man.cornerDistance > 25, 300));
		play.SwipeTurn(1);
		play.Frames(10);
		play.SwipeTurn(-1);
		Transform runner = Play.Obj("/Player/runner").transform;
		// The runner is expected to slide back below -0.5 in local z within 40 frames, and to fail
		// within 30 more at -3 or further back.
		Assert.True(play.Until(() => runner.localPosition.z < -0.5f, 40));
		Assert.True(play.Until(() => Play.Man.bFailed, 30));
		Assert.True(runner.localPosition.z <= -3);
	}

	[Fact]
	public void SpriteAndPlaneFrameAnimationsAdvanceAndLoop()
	{
		Play play = Play.NewRun();
		Animation2D sheet = Play.Get<Animation2D>("/Player/effect");
		Renderer look = Play.Get<Renderer>("/Player/effect");
		string sPlane = "", sSheet = "";
		// Only changes are recorded, because a frame equal to the last one recorded is skipped.
		// The strings therefore hold the sequence of frames shown, not one entry per game frame.
		for (int i = 0; i < 60; i++)
		{
			if (i == 30)
			{
				Assert.Contains("01230", sPlane);
				// At frame 30 the plane's action list is replaced, and recording starts again so
				// that the later check sees only frames from the new list.
				Play.Get<PlaneAnimation3D>("/Player/effect").asSpriteAction = new[] { "0,1,1", "2,3,0" };
				sPlane = "";
			}
			play.Frames(1);
			// The cell index assumes four cells per row, with each 0.25 of offset.x one step and
			// each 0.25 below 0.75 in offset.y one row. An offset of (0.25, 0.75) gives cell 1,
			// and (0, 0.5) gives cell 4.
			string sFrame = look.material.mainTexture.name.Substring(7), sCell = "" + (sheet.offset.x * 4 + (0.75f - sheet.offset.y) * 16);
			if (!sPlane.EndsWith(sFrame)) sPlane += sFrame;
			if (!sSheet.EndsWith(sCell)) sSheet += sCell;
		}
		Assert.Contains("01230", sSheet);
		Assert.Contains("1230", sPlane);
	}
}
