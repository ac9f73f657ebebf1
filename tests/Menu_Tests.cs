using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Menu_Tests : Game_Test
{
	[Fact]
	public void First_start_writes_the_defaults_and_shows_the_version()
	{
		Application.LoadLevel("Resized");
		Scenes.Step();

		Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("PostPuckMessages"));
		foreach (string sense in new[] { "Shuffle_Sense", "Angle_Sense", "Cross_Sense", "Dutch_Sense" })
			Assert.Equal(10f, PlayerPrefs.GetFloat(sense));
		foreach (string level in new[] { "ShuffleLevel", "AngleLevel", "CrossLevel", "BounceLevel" })
			Assert.True(PlayerPrefs.HasKey(level) && PlayerPrefs.GetInt(level) == 0);
		Assert.Equal("red", PlayerPrefs.GetString("PlayerSkin"));
		Assert.Equal("blue", PlayerPrefs.GetString("PlayerSkinOpp"));
		Assert.Equal("Version 1.0.3.", Text_Of("Version_Text"));
	}
}
