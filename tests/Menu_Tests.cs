/*
 * Checks the main menu scene at start-up: the defaults a first run writes to PlayerPrefs, the
 * splash screen's hand-off to the menu, saved settings read back into ApplicationModel, the
 * sub-menu canvases, online sign-in with its ads, and the reset of saved settings. Each test
 * begins from the base class's emptied engine and restored statics.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Menu_Tests : Game_Test
{
	[Fact]
	public void First_start_writes_the_defaults_and_shows_the_version()
	{
		// Loaded directly, not through Open_Menu, which would first write HideTutorials; this way
		// no key is saved beforehand.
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

public class Menu_Flow_Tests : Game_Test
{
	[Fact]
	public void Splash_screen_leads_to_the_menu_after_five_seconds_or_a_touch()
	{
		Application.LoadLevel("Splash");
		// 200 frames are too few and 260 are enough, so the switch to the menu falls between them.
		Scenes.Step(200);
		Assert.NotEqual("Resized", Application.loadedLevelName);
		Scenes.Step(60);
		Assert.Equal("Resized", Application.loadedLevelName);

		// Empties the engine again for a second splash run, which leaves by a touch instead of
		// waiting.
		Scenes.Register();
		Application.LoadLevel("Splash");
		Scenes.Step();
		Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		Scenes.Step();
		Assert.Equal("Resized", Application.loadedLevelName);
	}

	[Fact]
	public void Later_start_loads_the_saved_settings_and_the_menus_open_and_close()
	{
		PlayerPrefs.SetInt("GameMusic", 0);
		PlayerPrefs.SetInt("GameSound", 0);
		PlayerPrefs.SetInt("PostPuckMessages", 0);
		PlayerPrefs.SetFloat("Cross_Sense", 4f);
		// Open_Menu writes HideTutorials, which is why hide_tutorials is true below.
		Main_Menu_Controls menu = Open_Menu();

		Assert.False(ApplicationModel.game_music || ApplicationModel.game_sound || ApplicationModel.post_puck_messages);
		Assert.Equal(4f, ApplicationModel.cross_sensitivity);
		Assert.True(ApplicationModel.hide_tutorials);
		Assert.DoesNotContain("MenuMusic", AudioSource.played);
		Assert.False(ApplicationModel.online_mode_enabled);
		// Without sign-in the achievements button stays disabled.
		Assert.False(Find<UnityEngine.UI.Button>("Achievements").interactable);

		// Each sub-menu call shows its own canvas and hides the one shown before it.
		menu.Single_Player_Menu();
		Assert.True(Find<Canvas>("One_Player").enabled);
		Assert.False(menu.menu_canvas.enabled);
		menu.Tournament_Menu();
		Assert.True(Find<Canvas>("Tournament_Mode").enabled);
		Assert.False(Find<Canvas>("One_Player").enabled);
		menu.Freeplay_Menu();
		Assert.True(Find<Canvas>("Free_Play").enabled);
		menu.Main_Menu();
		Assert.True(menu.menu_canvas.enabled);
		menu.Two_Player_Menu();
		Assert.True(Find<Canvas>("Two_Player").enabled);
		menu.Two_Player_Menu_Hide();
		Assert.False(Find<Canvas>("Two_Player").enabled);

		Assert.NotNull(GameObject.Find("BackgroundAnimation"));
		menu.Clear_Menus();
		// The background object is only gone once a frame has run.
		Scenes.Step();
		Assert.Null(GameObject.Find("BackgroundAnimation"));
	}

	[Fact]
	public void Music_plays_on_a_first_start()
	{
		Open_Menu();
		Assert.Contains("MenuMusic", AudioSource.played);
	}

	[Fact]
	public void Sign_in_turns_achievements_and_leaderboards_on_a_refusal_keeps_them_off_and_ads_refresh_every_twenty_seconds()
	{
		// With the network reachable, opening the menu signs in and turns online mode on.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Open_Menu();
		Assert.True(GooglePlayGames.PlayGamesPlatform.activated);
		Assert.True(ApplicationModel.online_mode_enabled);
		Assert.True(Find<UnityEngine.UI.Button>("Achievements").interactable);
		Assert.True(Find<UnityEngine.UI.Button>("Leaderboards").interactable);

		// A refused sign-in on the next menu load turns online mode and both buttons off again.
		Social.sign_in_succeeds = false;
		Main_Menu_Controls menu = Open_Menu();
		Assert.False(ApplicationModel.online_mode_enabled);
		Assert.False(Find<UnityEngine.UI.Button>("Achievements").interactable);
		Assert.False(Find<UnityEngine.UI.Button>("Leaderboards").interactable);
		AdMobPlugin ads = Only<AdMobPlugin>();
		Assert.Equal(1, ads.banners_shown);

		// After 1010 frames the ad has been requested twice in all.
		Scenes.Step(1010);
		Assert.Equal(2, ads.ads_requested);
		// With online mode off, these calls only have to run without throwing.
		menu.View_Achievements();
		menu.View_Leaderboards();
	}

	[Fact]
	public void Reset_clears_every_saved_setting()
	{
		Main_Menu_Controls menu = Open_Menu();
		menu.Reset_PlayerPrefs();
		Assert.False(PlayerPrefs.HasKey("GameSound") || PlayerPrefs.HasKey("ShuffleLevel"));
	}
}
