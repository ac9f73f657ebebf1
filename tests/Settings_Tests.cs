/*
 * Checks the screens opened from the main menu: option buttons, sensitivity sliders, skin choice,
 * the text reader, tutorial tips, the counting and general dialogs, and sounds under the sound
 * option. Most tests press buttons through onClick.Invoke or call the menu's methods directly.
 * They then compare ApplicationModel with PlayerPrefs, which each screen writes together.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Settings_Tests : Game_Test
{
	/// <summary>
	/// Button tint as the checks read it: the saved choice shows 1 and the other button 5.
	/// </summary>
	static float Multiplier(string button) => Find<Button>(button).colors.colorMultiplier;

	[Fact]
	public void Options_save_and_apply_each_setting_and_show_the_saved_choice()
	{
		Main_Menu_Controls menu = Open_Menu();
		menu.Display_Options();
		Scenes.Step();
		// On a first run post-puck messages are on, so On1 has the chosen tint.
		Assert.Equal(1f, Multiplier("On1"));
		Assert.Equal(5f, Multiplier("Off1"));

		// Pressing all four Off buttons saves 0 for three settings, while the tutorial option
		// stores HideTutorials 1.
		foreach (string off in new[] { "Off1", "Off2", "Off3", "Off5" }) Find<Button>(off).onClick.Invoke();
		Assert.Equal(0, PlayerPrefs.GetInt("PostPuckMessages"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("HideTutorials"));
		Assert.False(ApplicationModel.post_puck_messages || ApplicationModel.game_sound || ApplicationModel.game_music);
		Assert.True(ApplicationModel.hide_tutorials);

		// The menu is destroyed and opened again, so the tints are read back from the saved
		// values.
		Object.Destroy(GameObject.Find("OptionsMenu(Clone)"));
		Scenes.Step();
		menu.Display_Options();
		Scenes.Step();
		foreach (int option in new[] { 1, 2, 3, 5 })
		{
			Assert.Equal(5f, Multiplier("On" + option));
			Assert.Equal(1f, Multiplier("Off" + option));
		}

		// The On buttons undo all four, setting hide_tutorials back to false.
		foreach (string on in new[] { "On1", "On2", "On3", "On5" }) Find<Button>(on).onClick.Invoke();
		Assert.True(ApplicationModel.post_puck_messages && ApplicationModel.game_sound && ApplicationModel.game_music);
		Assert.False(ApplicationModel.hide_tutorials);
		Assert.Equal(1, PlayerPrefs.GetInt("PostPuckMessages"));

		Only<GameOptions>().Reset_PlayerPrefs();
		Assert.False(PlayerPrefs.HasKey("PostPuckMessages"));
		// Back returns to the menu scene without a frame being stepped.
		Only<GameOptions>().Back_Button();
		Assert.Equal("Resized", Application.loadedLevelName);
	}

	[Fact]
	public void Sensitivity_sliders_show_the_saved_values_save_all_four_and_reset_to_ten()
	{
		// A saved angle value written before the menu opens shows up on the slider.
		PlayerPrefs.SetFloat("Angle_Sense", 3f);
		Open_Menu();
		Object.Instantiate(Resources.Load("GUI/Sensitivity_Control"));
		Scenes.Step();
		SensitivityMenu sense = Only<SensitivityMenu>();
		Assert.Equal(3f, sense.angle.value);
		// Values are shown with two decimals; the dutch value, never changed, shows 10.
		Assert.Equal("3.00", Text_Of("AngleValue"));
		Assert.Equal("10.00", Text_Of("DutchValue"));

		sense.cross.value = 6.5f;
		// Sensitivity_Change saves all four sliders; angle stays 3 because its slider still holds
		// 3.
		sense.Sensitivity_Change();
		Assert.Equal(6.5f, ApplicationModel.cross_sensitivity);
		Assert.Equal(6.5f, PlayerPrefs.GetFloat("Cross_Sense"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("Angle_Sense"));
		Assert.Equal("6.50", Text_Of("CrossValue"));

		// Each reset puts its own sensitivity back to 10 in PlayerPrefs and ApplicationModel, and
		// updates its label.
		sense.CrossReset();
		sense.AngleReset();
		Assert.Equal(10f, PlayerPrefs.GetFloat("Cross_Sense"));
		Assert.Equal(10f, ApplicationModel.angle_sensitivity);
		Assert.Equal("10.00", Text_Of("AngleValue"));

		sense.Close_Menu();
		Scenes.Step();
		Assert.Empty(Object.FindObjectsOfType<SensitivityMenu>());
	}

	[Fact]
	public void Chosen_skins_are_saved_and_shown_on_the_menu_buttons()
	{
		Main_Menu_Controls menu = Open_Menu();
		menu.Puck_Select();
		Scenes.Step();
		// As the assertions show, index 17 picks the Japan skin and 24 the Spain skin.
		Only<Puck_Selection>().Puck_Clicked(17);
		Find<Button>("Puck_Selection_Quit").onClick.Invoke();
		Scenes.Step();
		Assert.Equal("Japan", PlayerPrefs.GetString("PlayerSkin"));
		Assert.Equal("Japan", Find<Image>("PuckSelectRed").sprite.name);
		Assert.True(menu.menu_canvas.enabled);

		menu.Puck_Select_Opp();
		Scenes.Step();
		Only<Puck_Selection>().Puck_Clicked(24);
		// Closing by method call saves and shows the opponent skin, just as the quit button does
		// for the player.
		menu.Close_Puck_Select();
		Assert.Equal("Spain", ApplicationModel.puck_skin_opp);
		Assert.Equal("Spain", PlayerPrefs.GetString("PlayerSkinOpp"));
		Assert.Equal("Spain", Find<Image>("PuckSelectBlue").sprite.name);

		// A game's pucks wear the chosen tops.
		Find<CrossBoard_Loader>("CrossBoard_Load").Load_Crossboard_Single_Player();
		Scenes.Step(2);
		Scenes.Choose(0);
		Scenes.Choose(0);
		Scenes.Choose(0);
		Cross_Game_Controls game = Find<Cross_Game_Controls>("CrossGame Controls");
		// Waits until the game has made its first slider, which wears the opponent's top.
		Play_Until(game, () => game.sliders_in_play != null && game.sliders_in_play[0] != null);
		Assert.Equal("Spain", game.sliders_in_play[0].transform.Find("Top(Clone)(Clone)").GetComponentInChildren<MeshRenderer>().material.GetTexture("_MainTex").name);
		Play_Until(game, () => Scenes.Players_Puck(game) != null);
		Transform top = Scenes.Players_Puck(game).transform;
		// The player's puck has its Top1 replaced by the chosen top.
		Assert.Null(top.Find("Top1"));
		Assert.Equal("Japan", top.Find("Top(Clone)(Clone)").GetComponentInChildren<MeshRenderer>().material.GetTexture("_MainTex").name);
	}

	[Fact]
	public void Reader_shows_the_credits_and_each_rules_text_and_closes_back_to_its_menu()
	{
		Main_Menu_Controls menu = Open_Menu();
		menu.Display_Credits();
		Scenes.Step();
		Assert.StartsWith("Credits", Text_Of("Box_Text"));
		// Closing the reader returns to the main menu and removes the window after a frame.
		Find<Button>("Readable_Close_Button").onClick.Invoke();
		Scenes.Step();
		Assert.True(menu.menu_canvas.enabled);
		Assert.Empty(Object.FindObjectsOfType<Text_Window_Controller>());

		var rules = new (System.Action show, string title)[] {
			(menu.Display_RulesShuffle, "Shuffleboard rules"), (menu.Display_RulesCross, "Crossboard rules"),
			(menu.Display_RulesAngle, "Angleboard rules"), (menu.Display_RulesDutch, "Dutch sjoelen rules"),
			(menu.Display_RulesChallenge, "Challenge rules") };
		// Every rules page starts with its title and closes back to the one-player menu.
		foreach (var rule in rules)
		{
			rule.show();
			Scenes.Step();
			Assert.StartsWith(rule.title, Text_Of("Box_Text"));
			menu.Close_Readable_Main_Menu();
			Scenes.Step();
			Assert.True(Find<Canvas>("One_Player").enabled);
		}
	}

	[Fact]
	public void Tutorial_tips_show_in_order_and_can_be_turned_off()
	{
		// With tips on, Open_Menu writes no HideTutorials key.
		Main_Menu_Controls menu = Open_Menu(tips: true);
		Scenes.Step(2);
		Assert.True(ApplicationModel.showing_tutorial);
		Assert.StartsWith("Welcome!", Text_Of("Tutorial_message_area"));
		// While a tip is shown, the main menu takes no clicks.
		Assert.False(Find<CanvasGroup>("Main_Menu").blocksRaycasts);

		Only<Tutorial_Box>().Delete_Box();
		Scenes.Step(3);
		Assert.StartsWith("Choose your puck", Text_Of("Tutorial_message_area"));
		// Moving on to the next tip leaves the saved setting at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("HideTutorials"));

		Only<Tutorial_Box>().Delete_Box();
		menu.Single_Player_Menu();
		Scenes.Step(5);
		Assert.StartsWith("Free play", Text_Of("Tutorial_message_area"));
		// This tip parks its arrow off screen at (-500, -500, 0).
		Assert.Equal(new Vector3(-500, -500, 0), GameObject.Find("Tutorial_Arrow").transform.position);

		// Unticking the toggle before closing turns the tips off: saved as 1, manager removed,
		// main menu clickable again.
		Find<Toggle>("Tutorial_toggle").isOn = false;
		Only<Tutorial_Box>().Delete_Box();
		Scenes.Step(3);
		Assert.True(Find<CanvasGroup>("Main_Menu").blocksRaycasts);
		Assert.Equal(1, PlayerPrefs.GetInt("HideTutorials"));
		Assert.Empty(Object.FindObjectsOfType<Tutorial_Manager>());
		Assert.False(ApplicationModel.showing_tutorial);

		menu.Single_Player_Menu();
		Scenes.Step(3);
		// With tips off, the one-player menu shows no box.
		Assert.Empty(Object.FindObjectsOfType<Tutorial_Box>());
	}

	[Fact]
	public void Counting_dialog_counts_the_three_scores_up_in_turn()
	{
		GameObject dialog = Scenes.Make("Counting");
		// Child text objects named as the dialog looks them up.
		foreach (string text in new[] { "Dialog_Text", "Button_Text", "Score1_Score", "Score2_Score", "Score3_Score" })
			Scenes.Make(text, dialog).AddComponent<Text>();
		Counting_Dialog counting = dialog.AddComponent<Counting_Dialog>();
		counting.message = "Round over";
		counting.s1_s = 130;
		counting.s2_s = 50;
		counting.s3_s = 3;
		// After 10 frames the message is set and the game waits on the dialog, while the second
		// score still reads 0 because the scores count up one after another.
		Scenes.Step(10);
		Assert.Equal("Round over", Text_Of("Dialog_Text"));
		Assert.True(ApplicationModel.wait_for_screen_message);
		Assert.Equal("0", Text_Of("Score2_Score"));

		// By 110 frames all three have reached their targets.
		Scenes.Step(100);
		Assert.Equal(new[] { "130", "50", "3" }, new[] { Text_Of("Score1_Score"), Text_Of("Score2_Score"), Text_Of("Score3_Score") });
		counting.Close_Dialog();
		Assert.False(ApplicationModel.wait_for_screen_message);
	}

	[Fact]
	public void General_and_yes_no_dialogs_show_their_texts_and_report_the_choice()
	{
		GameObject general = (GameObject)Object.Instantiate(Resources.Load("General_Dialog"));
		general.GetComponent<General_Dialog>().message = "Hello";
		Scenes.Step();
		Assert.Equal("Hello", Text_Of("Dialog_Text"));
		// The button reads Okay when no text is set for it.
		Assert.Equal("Okay", Text_Of("Button_Text"));
		Assert.True(ApplicationModel.wait_for_screen_message);
		general.GetComponent<General_Dialog>().Close_Dialog();
		Scenes.Step();
		Assert.False(ApplicationModel.wait_for_screen_message);
		Assert.Null(GameObject.Find("General_Dialog(Clone)"));

		General_YesNo_Dialog yes_no = ((GameObject)Object.Instantiate(Resources.Load("General_YesNo_Dialog"))).GetComponent<General_YesNo_Dialog>();
		yes_no.button1_message = "Retry";
		Scenes.Step();
		Assert.Equal("Retry", Text_Of("Button1_Text"));
		yes_no.No_Option();
		// No sets only no_feedback.
		Assert.True(yes_no.no_feedback && !yes_no.yes_feedback);
	}

	[Fact]
	public void Sounds_play_only_with_the_sound_option_on()
	{
		Main_Menu_Controls menu = Open_Menu();
		menu.Menu_Click();
		Assert.Contains("MenuClick1", AudioSource.played);

		// With sound off, the menu click, the spawned sound, the clapping commentary and the
		// buffer together leave AudioSource.played empty.
		ApplicationModel.game_sound = false;
		AudioSource.played.Clear();
		menu.Menu_Click();
		GameObject sound = (GameObject)Object.Instantiate(Resources.Load("Play_My_Sound"));
		sound.GetComponent<Play_My_Sound>().sound_name = "Click2";
		// The clapping after a shot.
		((GameObject)Object.Instantiate(Resources.Load("GUI/Produce_Comment"))).GetComponent<Add_Commentary>().filename = "ModerateClapping";
		GameObject bounce = Scenes.Make("Buffer");
		bounce.AddComponent<Buffer_Booster>();
		GameObject puck = Scenes.Make("RedPuck");
		puck.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 3f);
		Scenes.Step();
		// The buffer keeps the speed but turns the velocity: (0, 0, 3) becomes (-3, 0, 0).
		bounce.SendMessage("OnTriggerEnter", puck.AddComponent<BoxCollider>());
		Assert.Equal(new Vector3(-3f, 0f, 0f), puck.GetComponent<Rigidbody>().velocity);
		Assert.Empty(AudioSource.played);
		// The sound object is gone after the frame without having played.
		Assert.Null(GameObject.Find("Play_My_Sound(Clone)"));

		// Nor does the cheer on a win.
		ApplicationModel.victory_message = 1;
		Application.LoadLevel("VictoryPuck");
		Scenes.Step(2);
		Assert.Empty(AudioSource.played);
	}
}
