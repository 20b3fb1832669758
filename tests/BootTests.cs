/*
 * Boots the game through the Play harness and checks start-up. It checks the order of level loads,
 * the start menu with its music and Escape handling, and the preferences written on a first
 * launch. It also checks how preferences that Play is given beforehand change what gets written
 * and played.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootLoadsTheStartMenuWithMusicAndFirstLaunchSettings()
	{
		Play play = new Play().Frames(60);
		// Only the printed lines that start with LoadLevel are compared, in the order they were
		// printed.
		Assert.Equal(new[] { "LoadLevel UI_loading", "LoadLevel GameScene", "LoadLevelAdditive UI_start_2D" }, play.aPrinted.FindAll(s => s.StartsWith("LoadLevel")));
		Assert.True(play.Printed("Escape2012Activity.showAd"));
		Assert.True(Play.Get<AudioSource>("/BgMusic(Clone)").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("isguide"));
		Assert.Equal(2, PlayerPrefs.GetInt("sensitive"));
		Assert.NotNull(GameObject.Find("/UI_start/Group/UI_start_2D_store_btn/normal").GetComponent(typeof(MeshCollider)));
		Assert.DoesNotContain(play.aPrinted, s => s.Contains("Exception"));
		play.Do("key Escape 1");
		play.Frames(1);
		Assert.True(play.Printed("Escape2012Activity.showExitDialog"));
	}

	[Fact]
	public void SaveDataIsWrittenOnTheFirstLaunchOnly()
	{
		// With "save file exit=1", the given values survive instead of being replaced by
		// first-launch values, so isguide reads 0. The stored sensitive value of 7 is expected to
		// come back from GameData's fSensitive as 8.
		new Play("save file exit=1", "music=0", "sensitive=7").Frames(40);
		Assert.Equal(7, PlayerPrefs.GetInt("sensitive"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("isguide"));
		Assert.Equal(8, Play.Get<GameData>("/GameData(Clone)").fSensitive);
	}

	[Fact]
	public void SavedMusicFlagDecidesWhetherMusicPlays()
	{
		new Play("save file exit=1", "music=0").Frames(40);
		Assert.False(Play.Get<AudioSource>("/BgMusic(Clone)").isPlaying);
	}
}
