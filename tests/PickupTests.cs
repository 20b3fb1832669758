/*
 * Checks what each pickup does during a run: coins and the coin bar, magnet, big and double coins,
 * hide and speed-up. It also checks that item roads give no item while an item timer runs. NewRun
 * here advances one frame past Play.NewRun. Data and Road look up the GameData clone and the
 * current road's CreateRoad on every access, because the current road changes as the run goes on.
 * JumpFor is how the item tests collect an item: it places the chosen Road.aItem prefab ahead and
 * swipes up into it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
	static Play NewRun(params string[] aPrefs)
	{
		return Play.NewRun(aPrefs).Frames(1);
	}
	static GameData Data { get { return Play.Get<GameData>("/GameData(Clone)"); } }
	static CreateRoad Road { get { return (CreateRoad)Play.Logic.currentRunRoad.GetComponent(typeof(CreateRoad)); } }

	/// <summary>Puts item k where the runner's jump peaks, as an item road does (1.35 above the road), and jumps for it.</summary>
	static void JumpFor(Play play, int k)
	{
		Transform p = Play.Player;
		// Nine units ahead along the runner's facing, together with a 150-pixel upward swipe, is
		// where the test expects the jump to meet the item.
		Vector3 v = p.position + p.forward * 9;
		Object.Instantiate(Road.aItem[k], new Vector3(v.x, 1.35f, v.z), new Quaternion());
		play.Swipe(0, 150);
		// The eat-item particle playing marks the pickup, and uGetItemsNum of 1 means it was the
		// run's first item.
		Assert.True(play.Until(() => Play.Man.sEatItemParticle.isPlaying, 30));
		Assert.Equal(1, Play.Logic.uGetItemsNum);
	}
	static bool AllBridges(bool bActive)
	{
		// bAny makes the result false when no wudi child exists at all, so a road without bridges
		// never counts as all bridges matching.
		bool bAny = false;
		foreach (Transform bridge in Play.PieceChildren("wudi")) { bAny = true; if (bridge.gameObject.active != bActive) return false; }
		return bAny;
	}

	[Fact]
	public void CoinsAreTakenNearTheRunnerAndFillTheCoinBar()
	{
		Play play = NewRun();
		GUITexture bar = Play.Get<GUITexture>("/GameUI/coinvalue_bar"), top = Play.Get<GUITexture>("/GameUI/coinvalue_bar_top");
		Rect r = bar.pixelInset;
		// The coin bar is preset to height 340, close to the point where it wraps, so the coins
		// taken on the autorun road soon fill it.
		r.height = 340;
		bar.pixelInset = r;
		Assert.True(play.Until(() => Data.uGetCoinNum == 1, 60));
		Assert.Equal(3, Play.Logic.uCoinSfxCount);
		Assert.NotNull(Play.Obj("/SmallCoin(Clone)"));
		// The test expects the bar to grow by 5 per coin to 345, then drop to 1 as 100 coins are
		// added (3 + 100), and then reach 6.
		Assert.True(play.Until(() => bar.pixelInset.height == 345, 40));
		Assert.Equal(495, top.pixelInset.y);
		Assert.True(play.Until(() => bar.pixelInset.height == 1, 40));
		Assert.Equal(3 + 100, Data.uGetCoinNum);
		Assert.Equal(490, top.pixelInset.y);
		Assert.True(play.Until(() => bar.pixelInset.height == 6, 40));
		Assert.Equal(5, Play.Logic.uCoinSfxCount);
	}

	[Fact]
	public void MagnetPullsCoinsFor12SecondsPlusItsLevel()
	{
		// itemlevel1=2 is magnet level 2, so by the test name it lasts 12 + 2 = 14 seconds;
		// fGamePlayedTime must be 14 to 15.5 when it ends.
		Play play = NewRun("itemlevel1=2");
		JumpFor(play, 0);
		Assert.True(Play.Logic.bMagnet);
		Assert.True(Play.Man.sMagnetParticle.isPlaying);
		Assert.True(play.Until(() => !Play.Man.bJump, 40));
		Transform p = Play.Player;
		// A coin 3 to the side, with the runner turned to 359 degrees, must be drawn inward within
		// one frame, to a side offset under 2.9.
		p.localEulerAngles = new Vector3(0, 359, 0);
		GameObject coin = (GameObject)Object.Instantiate(Road.Coin, p.position + p.forward * 14 + p.right * 3 + Vector3.up * 1.06f, new Quaternion());
		coin.transform.parent = Play.Logic.currentRunRoad.transform;
		play.Frames(1);
		Vector3 d = coin.transform.position - p.position;
		Assert.True(d.x * p.right.x + d.z * p.right.z < 2.9f);
		p.localEulerAngles = Vector3.zero;
		coin = (GameObject)Object.Instantiate(Road.Coin, p.position + p.forward * 14 + p.right + Vector3.up * 1.06f, new Quaternion());
		coin.transform.parent = Play.Logic.currentRunRoad.transform;
		int uCoins = Data.uGetCoinNum;
		play.Frames(30);
		// coin == null relies on Unity's equality for destroyed objects, so this holds once the
		// coin has been collected and destroyed.
		Assert.True(coin == null);
		Assert.True(Data.uGetCoinNum > uCoins);
		Assert.True(play.Run(() => !Play.Logic.bMagnet, 14 * 30));
		Assert.InRange(Play.Logic.fGamePlayedTime, 14, 15.5f);
		Assert.False(Play.Man.sMagnetParticle.isPlaying);
	}

	[Theory]
	[InlineData(1, 3, 50 + 1 * 10 * 3)]
	[InlineData(4, 2, 10 + 10 * 2)]
	public void BigAndDoubleCoinsAddTheirCoins(int k, int uLevel, int uAdded)
	{
		Play play = NewRun("itemlevel0=" + uLevel, "itemlevel4=" + uLevel);
		int uCoins = Data.uGetCoinNum;
		JumpFor(play, k);
		Assert.InRange(Data.uGetCoinNum, uCoins + uAdded, uCoins + uAdded + 3);
	}

	[Fact]
	public void HideBridgesHolesAndSwitchesBlocksOffUntilItFlashesAway()
	{
		Play play = NewRun("itemlevel2=1");
		JumpFor(play, 2);
		Renderer body = Play.Get<Renderer>("/Player/runner/runner");
		// While hidden, the runner's texture and shader change, and after the hide ends the
		// texture is back to runner.
		Assert.Equal("runner_power", body.material.mainTexture.name);
		Assert.Equal("Transparent/Diffuse", body.material.shader.name);
		Assert.True(Play.Logic.bHide);
		// Distance 1000 makes hazard maps come up, so roads with wudi bridges and blocks appear.
		Play.Logic.uRunDistance = 1000;
		Assert.True(play.Run(() => AllBridges(true), 600));
		Assert.True(play.Run(() => Play.Man.bFlash, 13 * 30));
		// The flash starts when afItemElapseTime[1] reaches about 13, and the hide ends within 6
		// seconds after that.
		Assert.InRange(Play.Logic.afItemElapseTime[1], 13, 13.1f);
		Assert.True(play.Run(() => !Play.Logic.bHide, 6 * 30));
		Assert.Equal("runner", body.material.mainTexture.name);
		play.Frames(12);
		// Twelve frames after the hide ends, the bridges are no longer all up and every block's
		// mesh collider is on again.
		Assert.False(AllBridges(true));
		foreach (Transform block in Play.PieceChildren("block")) Assert.True(((Collider)block.GetComponent(typeof(MeshCollider))).enabled);
	}

	[Fact]
	public void SpeedUpRunsFasterWithShakeThenFlashesAway()
	{
		Play play = NewRun();
		float fSpeed = Play.Man.fPlayerCurrentSpeed;
		JumpFor(play, 3);
		play.Frames(40);
		Assert.True(Play.Logic.bSpeedUping);
		// The run animation plays at 1.6 during the speed-up and at 1.3 after it.
		Assert.Equal(1.6f, Play.Man.animationTarget["run"].speed);
		Assert.True(Play.Get<SelfCameraControl>("/Player/SelfCamera").bVibrateCamera);
		Assert.True(Play.Man.fPlayerCurrentSpeed >= fSpeed + 10);
		Assert.True(play.Run(() => Play.Man.bFlash, 11 * 30));
		Assert.True(play.Run(() => !Play.Logic.bSpeedUping, 6 * 30));
		Assert.Equal(1.3f, Play.Man.animationTarget["run"].speed);
	}

	[Fact]
	public void RoadsBuiltDuringHideComeWithBlocksOffAndBridgesUp()
	{
		Play play = NewRun();
		JumpFor(play, 2);
		Play.Logic.uRunDistance = 1000;
		GameObject first = Play.Logic.currentRunRoad;
		Assert.True(play.Run(() => Play.Logic.currentRunRoad != first && Play.Logic.currentRunRoad != null, 300));
		int uHazards = 0;
		foreach (Transform piece in Play.Logic.currentRunRoad.transform)
			foreach (Transform child in piece)
			{
				if (child.name == "wudi") { uHazards++; Assert.True(child.gameObject.active); }
				if (child.name == "block" || child.name == "block_s") { uHazards++; Assert.False(((Collider)child.GetComponent(typeof(MeshCollider))).enabled); }
			}
		// The first road built during the hide must hold two hazard children in all, with each
		// wudi active and each block collider off.
		Assert.Equal(2, uHazards);
	}

	[Fact]
	public void NoItemComesWhileAnItemTimerRuns()
	{
		Play play = NewRun().Frames(1);
		// A nonzero item timer with bCreateItem set still yields the item map, but no item_ object
		// may appear under any root.
		Play.Logic.afItemElapseTime[0] = 1;
		Play.Logic.bCreateItem = true;
		Assert.True(play.Run(() => Road.MapName == "item", 300));
		play.Frames(10);
		Assert.Equal(0, Play.Logic.uGetItemsNum);
		foreach (GameObject road in Engine.Roots())
			foreach (Transform t in road.transform) Assert.DoesNotContain("item_", t.name);

		// The control run has no timer set and must get exactly one item_ child on the same kind
		// of road.
		Play second = NewRun().Frames(1);
		Play.Logic.bCreateItem = true;
		Assert.True(second.Run(() => Road.MapName == "item", 300));
		second.Frames(10);
		Assert.Single(Play.Logic.currentRunRoad.transform.Cast<Transform>(), t => t.name.StartsWith("item_"));
	}
}
