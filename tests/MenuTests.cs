/*
 * Opens each start-menu screen through Play, taps its buttons, and checks what they store in
 * PlayerPrefs and show on screen. It covers the settings, store, statistics, achievement list and
 * help screens, and checks that each back button returns to the start menu. Play.Digits joins the
 * digits shown by the named number sprites under a group, in order.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Each settings button has a normal and a press child, and which of the two is shown reflects
	/// the current setting.
	/// </summary>
	const string sSetting = "/UI_setting/Group/UI_setting_";

	[Fact]
	public void SettingsToggleMusicSoundInvertAndSensitivityThenGoBack()
	{
		Play play = new Play().Open("setting_btn");
		// Music starts on and invert X starts off, so tapping music's press child turns it off and
		// tapping invert X's normal child turns it on.
		Assert.True(Play.Shown(sSetting + "music_btn/press"));
		Assert.False(Play.Shown(sSetting + "invert_x_btn/press"));
		play.TapAt(sSetting + "music_btn/press");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(Play.Get<AudioSource>("/BgMusic(Clone)").isPlaying);
		play.TapAt(sSetting + "music_btn/normal");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(Play.Get<AudioSource>("/BgMusic(Clone)").isPlaying);
		play.TapAt(sSetting + "sound_btn/press");
		Assert.Equal(0, PlayerPrefs.GetInt("sfx"));
		play.TapAt(sSetting + "invert_x_btn/normal");
		play.TapAt(sSetting + "invert_y_btn/normal");
		Assert.Equal(1, PlayerPrefs.GetInt("invert x"));
		Assert.Equal(1, PlayerPrefs.GetInt("invert y"));
		Transform knob = Play.Obj(sSetting + "loading_bar/loading_bar_control").transform;
		float fX = knob.localPosition.x;
		// Sensitivity goes from 2 to 3, and the slider knob moves 0.03 in local x per step.
		play.TapAt(sSetting + "high_press/normal");
		Assert.Equal(3, PlayerPrefs.GetInt("sensitive"));
		Assert.Equal(fX + 0.03f, knob.localPosition.x, 4);
		play.TapAt(sSetting + "low_press/normal");
		Assert.Equal(2, PlayerPrefs.GetInt("sensitive"));
		play.TapAt(sSetting + "back/normal");
		play.Frames(2);
		Assert.Null(Play.Obj("/UI_setting"));
		Assert.True(Play.Shown("/UI_start"));
	}

	/// <summary>
	/// Sensitivity stays within 0 to 7: tapping high at 7 or low at 0 leaves the stored value
	/// unchanged.
	/// </summary>
	[Theory]
	[InlineData(7, "high_press", 7)]
	[InlineData(0, "low_press", 0)]
	public void SensitivityStaysWithinItsBounds(int uStored, string sButton, int uAfter)
	{
		Play play = new Play("save file exit=1", "sensitive=" + uStored).Open("setting_btn");
		play.TapAt(sSetting + sButton + "/normal");
		Assert.Equal(uAfter, PlayerPrefs.GetInt("sensitive"));
	}

	const string sStore = "/UI_store/Group/UI_store_2D_";

	[Fact]
	public void StoreSellsAnUpgradeForItsPriceAndGoesBackToTheMenu()
	{
		Play play = new Play("save file exit=1", "total water=3000").Open("store_btn");
		// The digits hold seven four-digit prices followed by the eight-digit coin balance. Here
		// the first five items cost 1000 and the last two cost 2500.
		string sDigits = Play.Digits("/UI_store/Group", "num(Clone)");
		Assert.Equal("00003000", sDigits.Substring(28));
		Assert.Equal("1000100010001000100025002500", sDigits.Substring(0, 28));
		play.TapAt(sStore + "water_btn/normal");
		Assert.Equal(1, PlayerPrefs.GetInt("itemlevel0"));
		Assert.Equal(2000, PlayerPrefs.GetInt("total water"));
		// After the purchase, the first item's level is 1 and its price becomes 2500. The balance
		// drops from 3000 to 2000, and the first of its stars is lit.
		Assert.Equal("2500", Play.Digits("/UI_store/Group", "num(Clone)").Substring(0, 4));
		Assert.Equal("00002000", Play.Digits("/UI_store/Group", "num(Clone)").Substring(28));
		Transform group = Play.Obj("/UI_store/Group").transform;
		int uLit = 0;
		foreach (Transform t in group)
			if (t.name == "FiveStar(Clone)") foreach (Transform c in t) if (c.name == "press" && c.gameObject.active) uLit++;
		Assert.Equal(1, uLit);
		// Going back from the store reaches the start menu without bringing up UI_dead.
		play.TapAt(sStore + "btn_back/normal");
		play.Frames(2);
		Assert.True(Play.Shown("/UI_start"));
		Assert.Null(Play.Obj("/UI_dead"));
	}

	/// <summary>
	/// The first and third cases are one coin short of a price of 1000 and 2500, and invisible at
	/// level 5 is refused even with 99999 coins. Boost ahead at level 3 takes 2500, leaving 0.
	/// Accele at level 4 is expected to go to level 5 with the balance left at 0.
	/// </summary>
	[Theory]
	[InlineData("itemlevel1=0", "magnet_btn", 999, "itemlevel1", 0, 999)]
	[InlineData("itemlevel2=5", "invisible_btn", 99999, "itemlevel2", 5, 99999)]
	[InlineData("itemlevel5=0", "2nd_life", 2499, "itemlevel5", 0, 2499)]
	[InlineData("itemlevel6=3", "boost_ahead", 2500, "itemlevel6", 4, 0)]
	[InlineData("itemlevel3=4", "accele_btn", 9999, "itemlevel3", 5, 0)]
	public void StorePricesRefuseTooFewCoinsAndMaxedItems(string sLevel, string sButton, int uCoins, string sKey, int uLevelAfter, int uCoinsAfter)
	{
		Play play = new Play("save file exit=1", sLevel, "total water=" + uCoins).Open("store_btn");
		play.TapAt(sStore + sButton + "/normal");
		Assert.Equal(uLevelAfter, PlayerPrefs.GetInt(sKey));
		Assert.Equal(uCoinsAfter, PlayerPrefs.GetInt("total water"));
	}

	[Fact]
	public void PayIconAsksTheBillingStandInWhichAnswersUnpaid()
	{
		// The purchase request is printed, and nPurchaseResult is expected to be -1 with the coin
		// balance unchanged.
		Play play = new Play("save file exit=1", "total water=1234").Open("store_btn");
		play.TapAt(sStore + "pay_icon/normal");
		play.Frames(1);
		Assert.True(play.Printed("RRInappBillingPluginKit.BuyProduct 2012_01"));
		Assert.Equal(-1, SampleInApp.nPurchaseResult);
		Assert.Equal(1234, PlayerPrefs.GetInt("total water"));
		Assert.Equal("00001234", Play.Digits("/UI_store/Group", "num(Clone)").Substring(28));
	}

	[Fact]
	public void StatisticsShowTheSixRecordsAsEightDigitsEach()
	{
		Play play = new Play("save file exit=1", "highest Score=12345678", "longest run=900", "most water=77", "total game time=3600", "total distance=45000", "total water=99999999").Open("high_score_btn");
		// The six records appear in this order, each as eight zero-padded digits, so 900 reads
		// "00000900".
		Assert.Equal("12345678" + "00000900" + "00000077" + "00003600" + "00045000" + "99999999", Play.Digits("/UI_stats/Group", "num_glod(Clone)"));
		play.TapAt("/UI_stats/Group/UI_stats_2D_btn_back/normal");
		play.Frames(2);
		Assert.True(Play.Shown("/UI_start"));
	}

	[Fact]
	public void AchievementsListShowsLocksAndPagesThroughSixPages()
	{
		Play play = new Play("save file exit=1", "achievement1=1", "achievement24=1").Open("success_btn");
		const string sList = "/UI_objective/Group/UI_objective_2D_";
		// Each entry shows unlock or lock by its stored achievement flag. The list shows four
		// entries per page, so entry 5 starts off hidden.
		Assert.True(Play.Shown(sList + "1/unlock"));
		Assert.False(Play.Shown(sList + "1/lock"));
		Assert.True(Play.Shown(sList + "2/lock"));
		Assert.False(Play.Shown(sList + "5"));
		Assert.False(Play.Shown(sList + "left_arrow"));
		// Five right taps reach the sixth page, entries 21 to 24, where the right arrow hides. One
		// left tap returns to the page that holds entry 20.
		for (int i = 0; i < 5; i++)
		{
			play.TapAt(sList + "right_arrow/normal");
			play.Frames(1);
		}
		Assert.False(Play.Shown(sList + "right_arrow"));
		Assert.True(Play.Shown(sList + "left_arrow"));
		Assert.True(Play.Shown(sList + "24/unlock"));
		Assert.False(Play.Shown(sList + "20"));
		play.TapAt(sList + "left_arrow/normal");
		Assert.True(Play.Shown(sList + "20/lock"));
		Assert.True(Play.Shown(sList + "right_arrow"));
		play.TapAt(sList + "btn_back/normal");
		play.Frames(2);
		Assert.True(Play.Shown("/UI_start"));
	}

	[Fact]
	public void HelpOpensItsUrlUnlocksAchievement6AndItsScreenGoesBack()
	{
		Play play = new Play().Frames(32);
		play.TapAt("/UI_start/Group/UI_start_2D_help_btn/normal");
		Assert.True(play.Printed("OpenURL "));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement6"));
		Assert.Equal(1, Play.Logic.uWaitShowAchievementNum);
		// The test removes the start menu and loads the help scene itself to reach that screen's
		// back button, which must bring the start menu back.
		Object.Destroy(Play.Obj("/UI_start"));
		Application.LoadLevelAdditive("UI_help_2D");
		play.Frames(2);
		play.TapAt("/UI_help/Group/UI_help_2D_btn_back/normal");
		play.Frames(2);
		Assert.Null(Play.Obj("/UI_help"));
		Assert.True(Play.Shown("/UI_start"));
	}
}
