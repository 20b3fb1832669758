/*
 * Checks running itself: starting a run, jumping, sliding, turning at corners, wrong swipes,
 * sideways steering, deaths at hazards and road building. Most tests play a whole run through the
 * Play harness. The last two build a bare MainLogic, and a LoadXml, on empty game objects to test
 * road placement and map choice directly. Roads collects the live Road(Clone) roots so tests can
 * see which roads exist and how they face.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static GameObject[] Roads() { return Engine.Roots().Where(go => go.name == "Road(Clone)").ToArray(); }

	[Fact]
	public void StartingARunBuildsTheAutorunRoadTurnsTheFirstCornerAndDiesAtTheNextWall()
	{
		Play play = Play.NewRun();
		Assert.True(play.Printed("Escape2012Activity.hideAd"));
		Assert.True(Play.Obj("/Player/runner").active);
		Assert.True(Play.Obj("/GameUI/pause_btn").active);
		float fScore = Play.Logic.uGameScore, fZ = Play.Player.position.z;
		play.Frames(20);
		// The score rises by exactly one per frame here: 20 frames add 20.
		Assert.Equal(fScore + 20, Play.Logic.uGameScore);
		Assert.True(Play.Player.position.z > fZ + 9);
		// Distance grows in whole multiples of 3.
		Assert.Equal(0, Play.Logic.uRunDistance % 3);
		Assert.True(Play.Logic.uRunDistance > 0);
		Assert.Equal("autorun", ((CreateRoad)Roads()[0].GetComponent(typeof(CreateRoad))).MapName);
		Assert.True(play.Run(() => Play.Man.uTurning != 0, 100));
		play.Frames(30);
		float fYaw = Play.Player.eulerAngles.y;
		// After the first corner the runner faces 90 or 270, and some road must face the same way.
		Assert.Contains(fYaw, new[] { 90f, 270f });
		Assert.Contains(Roads(), r => r.transform.eulerAngles.y == fYaw);
		while (!Play.Man.bFailed && Engine.uFrame < 1000) play.Frames(1);
		Assert.True(play.Printed("hit wall to dead!"));
		// The death screen is not shown at the moment of failure, only 31 frames later.
		Assert.False(play.Printed("UI_dead_2D"));
		play.Frames(31);
		Assert.True(play.Printed("UI_dead_2D"));
	}

	[Fact]
	public void SwipeUpJumpsAndLandsBackToRun()
	{
		Play play = Play.NewRun();
		play.Frames(5);
		float fGround = Play.Player.position.y;
		// Swipe(0, 150) is the upward swipe; Swipe(0, -150) is used for sliding.
		play.Swipe(0, 150);
		Assert.Equal("jump", Play.Man.animationTarget.clip);
		Assert.True(Play.Man.bJump);
		play.Frames(10);
		Assert.True(Play.Player.position.y > fGround + 1);
		play.Frames(40);
		Assert.False(Play.Man.bJump);
		Assert.Equal("run", Play.Man.animationTarget.clip);
		// After 50 frames the runner is back within 0.05 of the height it had before the jump.
		Assert.InRange(Play.Player.position.y, fGround - 0.05f, fGround + 0.05f);
	}

	[Fact]
	public void SwipeDownSlidesWithASmallerControllerUntilTheClipEnds()
	{
		Play play = Play.NewRun();
		play.Swipe(0, -150);
		Assert.Equal("slip", Play.Man.animationTarget.clip);
		// During the slip the character controller shrinks from 2.19 to 0.35 in height, and it is
		// restored once the clip ends.
		Assert.Equal(0.35f, Play.Man.character.height);
		play.Frames(3);
		Assert.InRange(Play.Player.position.y, -2.1f, -2.05f);
		play.Frames(40);
		Assert.False(Play.Man.bSlip);
		Assert.Equal("run", Play.Man.animationTarget.clip);
		Assert.Equal(2.19f, Play.Man.character.height);
		Assert.InRange(Play.Player.position.y, -2f, -1.9f);
	}

	[Theory]
	[InlineData(-1)]
	[InlineData(1)]
	public void ATurnSwipeNearACornerTurnsThatWay(int nDirection)
	{
		Play play = Play.NewRun();
		play.Run(() => Play.Man.uTurning != 0, 100);
		play.Frames(20);
		float fYaw = Play.Player.eulerAngles.y;
		// A turn swipe only counts with the corner within 8, the runner on the new road, and no
		// turn taken yet.
		Assert.True(play.Until(() => Play.Man.cornerDistance <= 8 && Play.Man.bTouchNewRoad && !Play.Man.bAlreadyTurn, 300));
		play.SwipeTurn(nDirection);
		Assert.Equal(nDirection, Play.Man.uCorrectTurnDirection);
		play.Frames(40);
		// The expected yaw wraps into 0 to 360; for example, yaw 90 with direction -1 gives (90 -
		// 90 + 360) % 360 = 0.
		Assert.Equal((fYaw + 90 * nDirection + 360) % 360, Play.Player.eulerAngles.y);
		Assert.False(Play.Man.bFailed);
	}

	[Fact]
	public void ATurnSwipeAwayFromCornersIsAWrongSwipe()
	{
		Play play = Play.NewRun();
		play.Run(() => Play.Man.uTurning != 0, 100);
		Assert.True(play.Until(() => !Play.Man.bAlreadyTurn && Play.Man.cornerDistance > 20, 300));
		Vector3 vRight = Play.Player.right, vBefore = Play.Player.position, vRoad = Play.Logic.currentRunRoad.transform.position;
		// The swipe goes toward the road's position across the runner's right axis; for example, a
		// runner 1 to the right of it swipes -1.
		int nDirection = (vBefore.x - vRoad.x) * vRight.x + (vBefore.z - vRoad.z) * vRight.z > 0 ? -1 : 1;
		play.SwipeTurn(nDirection);
		Assert.Equal(0, Play.Man.uCorrectTurnDirection);
		Assert.Equal("slowdown", Play.Man.animationTarget.clip);
		Assert.True(Play.Man.sCrackParticle.isPlaying);
		Vector3 d = Play.Player.position - vBefore;
		// A wrong swipe still moves the runner 0.9 to 3.4 sideways in the swiped direction, plays
		// slowdown and cracks.
		Assert.InRange(nDirection * (d.x * vRight.x + d.z * vRight.z), 0.9f, 3.4f);
	}

	[Fact]
	public void KeysAndTiltSteerSidewaysOnceTheScoreReaches40()
	{
		Play play = Play.NewRun();
		play.Run(() => Play.Man.uTurning != 0, 100);
		Assert.True(play.Until(() => !Play.Man.bAlreadyTurn, 100));
		// Sideways steering needs a score of at least 40, which the first corner already gives.
		Assert.True(Play.Logic.uGameScore >= 40);
		foreach (string sInput in new[] { "key Z 1", "key X 1", "tilt 0 0.5", "tilt 0 -0.5" })
		{
			Vector3 vRight = Play.Player.right, vBefore = Play.Player.position;
			play.Do(sInput);
			play.Frames(4);
			play.Do("key Z 0"); play.Do("key X 0"); play.Do("tilt 0 0");
			Vector3 d = Play.Player.position - vBefore;
			float fSide = d.x * vRight.x + d.z * vRight.z;
			// key X and a tilt of -0.5 must move the runner right by more than 0.2 in 4 frames;
			// key Z and a tilt of 0.5 must move it left.
			Assert.True(sInput == "key X 1" || sInput == "tilt 0 -0.5" ? fSide > 0.2f : fSide < -0.2f, sInput + " moved " + fSide);
			play.Frames(4);
			// Stepping back the other way keeps the next input from starting off to one side.
			play.Do(fSide > 0 ? "key Z 1" : "key X 1");
			play.Frames(4);
			play.Do("key Z 0"); play.Do("key X 0");
		}
	}

	[Theory]
	[InlineData("hole", "fall down to dead!!!")]
	[InlineData("block", "hit block to dead")]
	public void RunningIntoAHazardKills(string sHazard, string sMessage)
	{
		Play play = Play.NewRun();
		// Distance 1000 makes hazard maps come up, as in the pickup tests.
		Play.Logic.uRunDistance = 1000;
		Assert.True(play.Run(() => Play.Man.bFailed, 3000, sHazard));
		Assert.True(play.Printed(sMessage));
	}

	[Fact]
	public void ASmallBlockSlowsAndCracks()
	{
		Play play = Play.NewRun();
		Play.Logic.uRunDistance = 1000;
		// A small block slows the runner and plays slowdown but does not fail the run.
		Assert.True(play.Run(() => play.Printed("hit block_s to slowdown"), 3000, "block_s"));
		play.Frames(1);
		Assert.Equal("slowdown", Play.Man.animationTarget.clip);
		Assert.False(Play.Man.bFailed);
	}

	[Fact]
	public void TurningEachCornerKeepsARunGoingAndDestroysTheRoadsPassed()
	{
		Play play = Play.NewRun();
		int uCorners = 0;
		play.Frames(1);
		GameObject first = Roads()[0];
		for (int i = 0; i < 5; i++)
		{
			Assert.True(play.Run(() => Play.Man.uTurning != 0, 600));
			uCorners++;
			play.Frames(40);
		}
		Assert.False(Play.Man.bFailed);
		Assert.Equal(5, uCorners);
		// After five corners the first road is destroyed and at most two roads remain.
		Assert.True(first == null);
		Assert.True(Roads().Length <= 2);
	}

	[Theory]
	[InlineData(0, -1, -3, 0, 270f)]
	[InlineData(0, 1, 3, 0, 90f)]
	[InlineData(90, -1, 0, 3, 0f)]
	[InlineData(90, 1, 0, -3, 180f)]
	[InlineData(180, -1, 3, 0, 90f)]
	[InlineData(180, 1, -3, 0, 270f)]
	[InlineData(270, -1, 0, -3, 180f)]
	[InlineData(270, 1, 0, 3, 0f)]
	public void ANewRoadIsPlacedOneCellAsideTheCornerFacingTheTurn(int uRotation, int nTurn, float fX, float fZ, float fYaw)
	{
		new Play();
		MainLogic logic = (MainLogic)new GameObject("logic").AddComponent(typeof(MainLogic));
		logic.Road = Engine.Template(new GameObject("Road"));
		logic.uRoadCellLength = 3;
		logic.vEndPosition = new Vector3(10, 0, 20);
		logic.uCurrentRoadRotation = uRotation;
		// uCreateRoadCount carries the turn direction, -1 or 1, into createNewRoad.
		logic.uCreateRoadCount = nTurn;
		logic.createNewRoad();
		Transform road = GameObject.Find("Road(Clone)").transform;
		Assert.Equal(new Vector3(10 + fX, 0, 20 + fZ), road.position);
		Assert.Equal(fYaw, road.eulerAngles.y);
		// The flag is cleared once the road is made, so one request builds one road.
		Assert.False(logic.bCreateNewRoad);
	}

	[Fact]
	public void LoadXmlPicksTheMapByDistanceItemAutorunAndGuide()
	{
		new Play();
		MainLogic logic = (MainLogic)new GameObject("logic").AddComponent(typeof(MainLogic));
		LoadXml load = (LoadXml)new GameObject("load").AddComponent(typeof(LoadXml));
		load.MainLogicScript = logic;
		logic.bFirstRun = false;
		logic.bUIAutoMove = false;
		// Map by distance: 0 gives "1", 1500 "2", 2500 "short", 3500 "2", 4500 "1", and 5500 and
		// 12000 "short"; mapInfo always has an odd length.
		foreach (var kv in new[] { (0, "1"), (1500, "2"), (2500, "short"), (3500, "2"), (4500, "1"), (5500, "short"), (12000, "short") })
		{
			logic.uRunDistance = kv.Item1;
			Assert.Equal(kv.Item2, load.Load());
			Assert.Equal(1, load.mapInfo.Length % 2);
		}
		// bCreateItem wins over distance; it is cleared and handed on to bReadyToCreateItem, and
		// the item map contains "23".
		logic.bCreateItem = true;
		Assert.Equal("item", load.Load());
		Assert.True(logic.bReadyToCreateItem);
		Assert.False(logic.bCreateItem);
		Assert.Contains("23", load.mapInfo);
		// bFirstRun wins over distance and picks autorun, and bGuideGame wins over that.
		logic.bFirstRun = true;
		Assert.Equal("autorun", load.Load());
		logic.bGuideGame = true;
		// The guide plays guide/1 through guide/13 in order, and bGuideGame turns off after the
		// thirteenth.
		for (int i = 1; i <= 13; i++)
		{
			Assert.True(logic.bGuideGame);
			Assert.Equal("guide/" + i, load.Load());
		}
		Assert.False(logic.bGuideGame);
	}
}
