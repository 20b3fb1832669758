/*
 * Drives whole runs frame by frame through the Play harness to check the pause menu, the death
 * screen and the items bought before a run. Each test seeds PlayerPrefs as "key=value" strings,
 * advances frames and taps GUI elements. It then asserts on the state in Play.Logic, Play.Man and
 * the GameData clone, on saved PlayerPrefs and on the lines the game printed. DieAtWall is the
 * shared way to end a run: the autorun turns the first corner by itself, and with no input the
 * runner then hits the next wall. Digits2 unpicks the score and distance digits, which both
 * screens show interleaved.
 */
using UnityEngine;
using Xunit;

public class PauseDeadTests
{
	/// <summary>Lets the runner die at the next wall and the death screen open.</summary>
	static void DieAtWall(Play play)
	{
		// uTurning goes nonzero at the first corner, so the 600-frame wait for bFailed only covers
		// the stretch up to the next wall; it is asserted, so a run that never fails stops the
		// test here.
		play.Run(() => Play.Man.uTurning != 0, 200);
		Assert.True(play.Until(() => Play.Man.bFailed, 600));
		// The death screen opens some frames after the failure (RunTests sees it 31 frames later),
		// so it gets its own wait, and two more frames pass before anything on it is read.
		Assert.True(play.Until(() => Play.Obj("/UI_dead") != null, 60));
		play.Frames(2);
	}

	[Fact]
	public void PauseShowsTheRunAndResumeCountsDownThenGoesOn()
	{
		Play play = Play.NewRun();
		// Thirty frames let the run move and score before it is paused, so the shown values are
		// not all zero.
		play.Frames(30);
		play.TapGui("/GameUI/pause_btn");
		play.Frames(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Logic.bPause);
		Assert.False(Play.Get<AudioSource>("/BgMusic(Clone)").isPlaying);
		// The shown digits must equal the live values padded to eight places; for example, score
		// 123.7 (cast to int, 123) and distance 45 must read 0000012300000045.
		Assert.Equal(((int)Play.Logic.uGameScore).ToString("00000000") + Play.Logic.uRunDistance.ToString("00000000"), Digits2("/UI_pause/Group"));
		Assert.Equal(Play.Get<GameData>("/GameData(Clone)").uGetCoinNum.ToString("00000000"), Play.Digits("/UI_pause/Group", "num_glod(Clone)"));
		// This counts the printed lines ending in .showAd rather than checking that one exists, so
		// one ad call too many or too few fails the test.
		Assert.Equal(2, play.aPrinted.FindAll(s => s.EndsWith(".showAd")).Count);
		Vector3 vStopped = Play.Player.position;
		play.Frames(10);
		// With time scale at 0 the runner must not move at all across ten frames.
		Assert.Equal(vStopped, Play.Player.position);
		play.TapAt("/UI_pause/Group/UI_Pause_2D_resume_btn/normal");
		play.Frames(1);
		// Resume does not unpause at once: a countdown shows countdown_3 and, 31 frames later,
		// countdown_2, while the runner still stays where it stopped.
		Assert.Equal("countdown_3", Play.Get<GUITexture>("/CountDownDigit(Clone)").texture.name);
		play.Frames(31);
		Assert.Equal("countdown_2", Play.Get<GUITexture>("/CountDownDigit(Clone)").texture.name);
		Assert.Equal(vStopped, Play.Player.position);
		// The up-to-80-frame wait covers the rest of the countdown before bPause clears.
		Assert.True(play.Until(() => !Play.Logic.bPause, 80));
		play.Frames(5);
		Assert.True(Play.Player.position.z > vStopped.z);
		Assert.True(Play.Get<AudioSource>("/BgMusic(Clone)").isPlaying);
		Assert.InRange(Play.Get<GUITexture>("/GameUI/pause_btn").pixelInset.y, 0, 854);
	}
	/// <summary>The score row then the distance row of a pause or death screen: they alternate with the coins by column.</summary>
	static string Digits2(string sGroup)
	{
		// Play.Digits gives all num(Clone) digits as one string, with score digits at even indexes
		// and distance digits at odd ones; for example, "0102..." gives score "00..." and distance
		// "12...". A string shorter than 16 characters throws on indexing.
		string sAll = Play.Digits(sGroup, "num(Clone)"), sScore = "", sDistance = "";
		for (int i = 0; i < 8; i++) { sScore += sAll[2 * i]; sDistance += sAll[2 * i + 1]; }
		return sScore + sDistance;
	}

	[Theory]
	[InlineData("UI_Pause_2D_main_menu_btn", false)]
	[InlineData("UI_Pause_2D_new_game_btn", true)]
	public void PauseMainMenuAndNewGameReloadTheGame(string sButton, bool bRunning)
	{
		Play play = Play.NewRun();
		play.Frames(30);
		play.TapGui("/GameUI/pause_btn");
		play.Frames(2);
		play.TapAt("/UI_pause/Group/" + sButton + "/normal");
		play.Frames(40);
		// Both buttons must go through the UI_loading level, and exactly two such loads are
		// expected whichever button was tapped.
		Assert.Equal(2, play.aPrinted.FindAll(s => s == "LoadLevel UI_loading").Count);
		// Leaving the pause must restore time scale 1, or the reloaded game would stay frozen at
		// 0.
		Assert.Equal(1, Time.timeScale);
		// The main menu button ends on the start menu with no runner shown; new game ends running
		// with the start menu hidden.
		Assert.Equal(bRunning, Play.Logic.bStartGame);
		Assert.Equal(!bRunning, Play.Shown("/UI_start"));
		Assert.Equal(bRunning, Play.Shown("/Player/runner"));
	}

	[Fact]
	public void DeathScreenShowsTheRunSavesItsRecordsOnceAndRunsAgain()
	{
		// Seeding highest Score=5 needs the run to beat 5 so the record is replaced, and total
		// distance=100 shows that totals add to what was saved rather than overwrite it.
		Play play = Play.NewRun("highest Score=5", "total distance=100");
		DieAtWall(play);
		int uScore = (int)Play.Logic.uGameScore, uDistance = Play.Logic.uRunDistance, uCoins = Play.Get<GameData>("/GameData(Clone)").uGetCoinNum;
		Assert.Equal(uScore.ToString("00000000") + uDistance.ToString("00000000"), Digits2("/UI_dead/Group"));
		Assert.Equal(uCoins.ToString("00000000"), Play.Digits("/UI_dead/Group", "num_glod(Clone)"));
		// Bests take the run's values (coins are saved under the water keys), while totals add the
		// run's values to the seeded ones.
		Assert.Equal(uScore, PlayerPrefs.GetInt("highest Score"));
		Assert.Equal(uDistance, PlayerPrefs.GetInt("longest run"));
		Assert.Equal(uCoins, PlayerPrefs.GetInt("most water"));
		Assert.Equal(100 + uDistance, PlayerPrefs.GetInt("total distance"));
		Assert.Equal(uCoins, PlayerPrefs.GetInt("total water"));
		// One wall death must add between 3 and 20 to the saved total game time.
		Assert.InRange(PlayerPrefs.GetInt("total game time"), 3, 20);
		Assert.EndsWith(".showAd", play.aPrinted[play.aPrinted.Count - 1]);
		// A trip to the store and back must land on the death screen again without saving the
		// distance a second time, which is the "once" in the test name.
		play.TapAt("/UI_dead/Group/UI_Dead_2D_store_btn/normal");
		play.Frames(2);
		play.TapAt("/UI_store/Group/UI_store_2D_btn_back/normal");
		play.Frames(2);
		Assert.True(Play.Shown("/UI_dead"));
		Assert.Equal(100 + uDistance, PlayerPrefs.GetInt("total distance"));
		play.TapAt("/UI_dead/Group/UI_Dead_2D_run_again_btn/normal");
		play.Frames(40);
		Assert.True(Play.Logic.bStartGame);
		Assert.False(Play.Man.bFailed);
		Assert.Null(Play.Obj("/UI_start"));
		// Run again starts a fresh run, with the coin count back at 0.
		Assert.Equal(0, Play.Get<GameData>("/GameData(Clone)").uGetCoinNum);
	}

	[Fact]
	public void DeathScreenMainMenuReturnsToTheStartMenuWithTheRunnerIdle()
	{
		// With killad=1 seeded, the last printed line after death must not mention .showAd, unlike
		// in the previous test.
		Play play = Play.NewRun("killad=1");
		DieAtWall(play);
		Assert.DoesNotContain(".showAd", play.aPrinted[play.aPrinted.Count - 1]);
		play.TapAt("/UI_dead/Group/UI_Dead_2D_main_menu_btn/normal");
		play.Frames(40);
		Assert.True(Play.Shown("/UI_start"));
		Assert.False(Play.Logic.bStartGame);
		Assert.False(Play.Shown("/Player/runner"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RecordsOnlyRiseAndTotalsCapAt99999999()
	{
		// Bests seeded at 99999 are more than a wall death earns, so they must stay unchanged.
		// Totals seeded near the cap must stop at 99999999; for example, 99999990 plus a run
		// distance of 30 would be 100000020 but must read 99999999.
		Play play = Play.NewRun("highest Score=99999", "longest run=99999", "most water=99999", "total distance=99999990", "total water=99999999", "total game time=99999998");
		DieAtWall(play);
		Assert.Equal(99999, PlayerPrefs.GetInt("highest Score"));
		Assert.Equal(99999, PlayerPrefs.GetInt("longest run"));
		Assert.Equal(99999, PlayerPrefs.GetInt("most water"));
		Assert.Equal(99999999, PlayerPrefs.GetInt("total distance"));
		Assert.Equal(99999999, PlayerPrefs.GetInt("total water"));
		Assert.Equal(99999999, PlayerPrefs.GetInt("total game time"));
	}

	[Fact]
	public void EveryThirdRunOf1000AsksForARatingWhileAchievement6IsUnset()
	{
		Play play = Play.NewRun();
		GameData data = Play.Get<GameData>("/GameData(Clone)");
		// Each pass forces a death at distance 1000; only the third shows the rate dialog, and
		// uRateCount goes 1, 2, 0.
		for (int uRun = 1; uRun <= 3; uRun++)
		{
			Play.Logic.uRunDistance = 1000;
			Play.Man.dead();
			Assert.True(play.Until(() => Play.Obj("/UI_dead") != null, 60));
			play.Frames(2);
			Assert.Equal(uRun == 3, play.Printed(".showRateDialog"));
			Assert.Equal(uRun % 3, data.uRateCount);
			play.TapAt("/UI_dead/Group/UI_Dead_2D_run_again_btn/normal");
			play.Frames(40);
		}
		// With achievement6 set, a fourth death leaves uRateCount at 0 instead of starting a new
		// count.
		PlayerPrefs.SetInt("achievement6", 1);
		Play.Logic.uRunDistance = 1000;
		Play.Man.dead();
		play.Until(() => Play.Obj("/UI_dead") != null, 60);
		play.Frames(2);
		Assert.Equal(0, data.uRateCount);
	}

	[Fact]
	public void ReliveSpendsOneAndLiftsTheRunnerBackOnceAtTheNextDeath()
	{
		// itemlevel5=2 gives two relive items; tapping the button spends one, leaving 1, and
		// removes the button.
		Play play = Play.NewRun("itemlevel5=2");
		play.Frames(1);
		Assert.True(Play.Shown("/ItemUI/relive_btn"));
		play.TapGui("/ItemUI/relive_btn");
		play.Frames(1);
		Assert.Null(Play.Obj("/ItemUI/relive_btn"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemlevel5"));
		Assert.True(Play.Logic.bRelive);
		// The death that the relive takes is the wall after the first corner: instead of failing,
		// the runner comes back in a speed-up.
		play.Run(() => Play.Man.uTurning != 0, 200);
		Assert.True(play.Until(() => Play.Logic.bSpeedUping, 600));
		Assert.False(Play.Man.bFailed);
		Assert.False(Play.Logic.bRelive);
		Assert.Equal(0, Play.Logic.afItemElapseTime[3]);
		Assert.True(play.Printed("hit wall to dead!"));
		// The runner is set back at running height, y between -2 and -1, and every wudi child of
		// the road pieces is active.
		Assert.InRange(Play.Player.position.y, -2, -1);
		foreach (Transform bridge in Play.PieceChildren("wudi")) Assert.True(bridge.gameObject.active);
		float fYaw = Play.Player.eulerAngles.y;
		int uDistance = Play.Logic.uRunDistance;
		play.Frames(60);
		// Over 60 frames the runner turns a corner and covers more than 9 distance. A later death
		// still fails, since the relive works only once.
		Assert.NotEqual(fYaw, Play.Player.eulerAngles.y);
		Assert.True(Play.Logic.uRunDistance > uDistance + 9);
		Assert.True(play.Until(() => Play.Man.bFailed, 900));
	}

	[Fact]
	public void StartSpeedUpSpendsOneAddsScoreAndSpeedsUpOrGoesAwayAfterFourSeconds()
	{
		Play play = Play.NewRun("itemlevel6=1");
		play.Frames(1);
		Assert.True(Play.Shown("/ItemUI/startSpeedUp_btn"));
		float fScore = Play.Logic.uGameScore;
		play.TapGui("/ItemUI/startSpeedUp_btn");
		play.Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("itemlevel6"));
		// The item adds 500 to the score; the extra 10 leaves room for the ordinary per-frame
		// scoring in the same frame.
		Assert.InRange(Play.Logic.uGameScore, fScore + 500, fScore + 510);
		Assert.True(Play.Logic.bSpeedUping);
		Assert.True(Play.Man.fPlayerCurrentSpeed > Play.Man.fPreNormalSpeed + 5);
		Assert.Null(Play.Obj("/ItemUI/startSpeedUp_btn"));

		// This second run seeds a save exit and no guide and never taps the button: it is still
		// shown at 100 frames and gone by 130, and the item stays unspent at 1.
		new Play("save file exit=1", "isguide=0", "itemlevel6=1").StartRun();
		play.Frames(100);
		Assert.True(Play.Shown("/ItemUI/startSpeedUp_btn"));
		play.Frames(30);
		Assert.Null(Play.Obj("/ItemUI/startSpeedUp_btn"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemlevel6"));
	}
}
