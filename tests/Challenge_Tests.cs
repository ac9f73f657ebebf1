/*
 * Plays the challenge menu end to end. Each test opens the challenge screen from the main menu,
 * picks a level button, starts the game and closes its intro dialog, then plays until a yes/no
 * result dialog appears. Progress is saved in PlayerPrefs as the Challenges string, one character
 * per level as in "10000", and a passed level becomes '#'. The screen turns that string into
 * level_unlocks and each button's interactable flag. Challenge_Condition_Tests builds a controller
 * with pucks placed by hand and calls Check_Challenge_Condition by name, so each target kind can
 * be tested alone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Challenge_Tests : Game_Test
{
	/// <summary>
	/// The challenge screen exists two frames after Load_Challenge is called from the main menu.
	/// </summary>
	static Challenge_Selection Open_Challenges()
	{
		Open_Menu().Load_Challenge();
		Scenes.Step(2);
		return Only<Challenge_Selection>();
	}

	static Button Level_Button(int level) => Find<Button>("Challenge Button: " + level);

	/// <summary>
	/// The game starts two frames after Play is pressed, and its intro dialog has to be closed
	/// before play goes on.
	/// </summary>
	static Cross_Game_Controls Play_Level(int level)
	{
		Level_Button(level).onClick.Invoke();
		Find<Button>("Play_Button").onClick.Invoke();
		Scenes.Step(2);
		Only<General_Dialog>().Close_Dialog();
		return Only<Cross_Game_Controls>();
	}

	/// <summary>
	/// One more frame is stepped after the result dialog appears, before it is read.
	/// </summary>
	static General_YesNo_Dialog Play_Until_Result(Cross_Game_Controls game)
	{
		Play_Until(game, () => Object.FindObjectsOfType<General_YesNo_Dialog>().Length > 0);
		Scenes.Step();
		return Only<General_YesNo_Dialog>();
	}

	[Fact]
	public void First_challenge_is_played_passed_retried_and_unlocks_the_next_row()
	{
		Challenge_Selection screen = Open_Challenges();
		// With nothing saved beforehand, the screen leaves "10000" saved, only the first button
		// enabled, and Play disabled until a level is chosen.
		Assert.Equal("10000", PlayerPrefs.GetString("Challenges"));
		Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(i => Level_Button(i).interactable));
		Assert.False(Find<Button>("Play_Button").interactable);

		Level_Button(0).onClick.Invoke();
		Assert.Equal("Centre Spot", Text_Of("Challenge_Title"));
		Assert.Equal("Play Crossboard", Text_Of("Challenge_Type"));
		Assert.True(Find<Button>("Play_Button").interactable);

		Cross_Game_Controls game = Play_Level(0);
		Assert.True(game.crossboard && game.challenge_mode);
		// The layout for this level places two computer pucks before the player throws.
		Assert.Equal(2, game.sliders_in_play.Count(p => p != null && p.my_player_number == 2));

		General_YesNo_Dialog result = Play_Until_Result(game);
		Assert.Equal("Congratulations! You passed the challenge!", result.message);
		// Passing rewrites level 0's character as '#'.
		Assert.Equal("#0000", PlayerPrefs.GetString("Challenges"));

		// Yes retries the level: the dialog goes, the player's puck counter resets to 0, and the
		// two layout pucks are placed again in challenge_mode.
		result.Yes_Option();
		Scenes.Step(2);
		Assert.Empty(Object.FindObjectsOfType<General_YesNo_Dialog>());
		Assert.Equal(0, game.player_puck_counter);
		Assert.Equal(2, game.sliders_in_play.Count(p => p != null && p.my_player_number == 2 && p.challenge_mode));

		// The game is destroyed before the screen is reopened, which now enables buttons 0 to 2.
		Object.Destroy(game.gameObject);
		Scenes.Step();
		screen = Open_Challenges();
		Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => Level_Button(i).interactable));
		// Back returns to the One_Player canvas.
		screen.Back_Button();
		Scenes.Step(2);
		Assert.True(Find<Canvas>("One_Player").enabled);
	}

	[Fact]
	public void Failed_challenge_shows_the_target_and_okay_returns_to_the_challenge_screen()
	{
		// With three levels passed, levels 3 and 4 are both open.
		PlayerPrefs.SetString("Challenges", "###00");
		Open_Challenges();
		Assert.True(Level_Button(3).interactable && Level_Button(4).interactable);
		Cross_Game_Controls game = Play_Level(3);
		Assert.True(game.angleboard);

		General_YesNo_Dialog result = Play_Until_Result(game);
		// The score text shows no knockouts. A failed challenge leaves the saved string unchanged.
		Assert.Equal("Knockouts: 0", Text_Of("Blue_Score"));
		Assert.Equal("Sorry, you failed the challenge! Do you want to try again or just admit defeat?", result.message);
		Assert.Equal("###00", PlayerPrefs.GetString("Challenges"));

		// No loads the Resized scene with a single challenge screen.
		result.No_Option();
		Scenes.Step(3);
		Assert.Equal("Resized", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType<Challenge_Selection>());
	}

	[Fact]
	public void A_score_target_met_between_throws_passes_only_with_the_other_targets_met()
	{
		PlayerPrefs.SetString("Challenges", "10000");
		Open_Menu();
		// The first challenge's board and layout with a score of 1 to reach and three knockouts, one
		// more than the blue pucks there.
		Find<CrossBoard_Loader>("CrossBoard_Load").Load_Challenge("1", "Score and knock", "", "Cross", "CrossCentre", "3", "1", "-1", "-1", "-1", "-1", "-1", "3", 0, "NULL", "NULL");
		Scenes.Step(2);
		Only<General_Dialog>().Close_Dialog();

		// Reaching a score of 1 is not enough, because the three required knockouts are not met.
		// The challenge fails and the save stays "10000".
		General_YesNo_Dialog result = Play_Until_Result(Only<Cross_Game_Controls>());
		Assert.Equal("Sorry, you failed the challenge! Do you want to try again or just admit defeat?", result.message);
		Assert.Equal("10000", PlayerPrefs.GetString("Challenges"));
	}

	[Fact]
	public void Knock_out_challenge_is_passed_by_knocking_a_blue_puck_off_the_board()
	{
		PlayerPrefs.SetString("Challenges", "###00");
		Open_Challenges();
		Cross_Game_Controls game = Play_Level(3);
		// The test waits at most 500 frames for the player's puck to appear.
		for (int f = 0; f < 500 && Scenes.Players_Puck(game) == null; f++) Scenes.Step();
		Vector3 start = Scenes.Players_Puck(game).transform.position;
		// A hard flick: the buffer turns the puck into the blue pucks' lane.
		Scenes.Flick(new Vector3(start.x, start.y, -6.8f), new Vector3(start.x, start.y, -6.3f), 2);

		General_YesNo_Dialog result = Play_Until_Result(game);
		Assert.Equal("Congratulations! You passed the challenge!", result.message);
		Assert.StartsWith("Knockouts: ", Text_Of("Blue_Score"));
		Assert.NotEqual("Knockouts: 0", Text_Of("Blue_Score"));
		// At least one blue puck has dropped below a height of 0.75, which is what the knockout
		// counter reflects.
		Assert.Contains(game.sliders_in_play, p => p != null && p.my_player_number == 2 && p.transform.position.y < 0.75f);
	}

	[Fact]
	public void A_second_visit_to_the_challenge_screen_starts_one_game()
	{
		// Visiting the screen twice and playing each time must leave exactly one game controller.
		Open_Challenges();
		Play_Level(0);
		Open_Challenges();
		Play_Level(0);
		Assert.Single(Object.FindObjectsOfType<Cross_Game_Controls>());
	}

	[Fact]
	public void Sjoelen_challenge_goes_to_the_dutch_game()
	{
		PlayerPrefs.SetString("Challenges", "###00");
		Open_Challenges();
		// Level 4 opens the Dutch board with a target of 20 points from 10 pucks, and its dialog
		// states this.
		Level_Button(4).onClick.Invoke();
		Assert.Equal("Play Dutch Sjoelen", Text_Of("Challenge_Type"));
		Find<Button>("Play_Button").onClick.Invoke();
		Scenes.Step(2);
		Dutchboard_Game_Controls dutch = Find<Dutchboard_Game_Controls>("DutchGame Controls");
		Assert.True(dutch.challenge_mode);
		Assert.Equal(20, dutch.challenge_score);
		Assert.Equal(10, dutch.pucks_to_throw.Length);
		Assert.Equal("Dutch sjoelen: score at least 20 points with 10 pucks.", Text_Of("Dialog_Text"));
	}

	[Fact]
	public void A_completed_row_unlocks_the_whole_next_row()
	{
		// Each call resets the scenes, saves a string, and returns the screen's level_unlocks. A 2
		// marks a passed level, a 1 an open one and a 0 a locked one, which matches the buttons
		// enabled for "#0000". "##" is only two characters long and still yields five values. In
		// "10100", only the levels saved as 1 are open, because no row is complete.
		string Unlocks(string saved)
		{
			Scenes.Register();
			PlayerPrefs.SetString("Challenges", saved);
			return string.Join(",", Open_Challenges().level_unlocks);
		}
		Assert.Equal("2,1,1,0,0", Unlocks("#0000"));
		Assert.Equal("2,2,1,0,0", Unlocks("##"));
		Assert.Equal("2,2,2,1,1", Unlocks("###00"));
		Assert.Equal("1,0,1,0,0", Unlocks("10100"));
	}
}

public class Challenge_Condition_Tests : Game_Test
{
	/// <summary>A challenge controller with these pucks on the board (player, zone flags 0 to 5 or -1 for off the board).</summary>
	static bool Condition(string z1, string z2, string z3, string knockouts, string marker, string min_score, params (int player, int zone)[] pucks)
	{
		Cross_Game_Controls game = Scenes.Make("Challenge").AddComponent<Cross_Game_Controls>();
		game.challenge_z1 = z1; game.challenge_z2 = z2; game.challenge_z3 = z3; game.challenge_z4 = "-1"; game.challenge_z5 = "-1";
		game.challenge_knockouts = knockouts;
		game.challenge_marker = marker;
		game.challenge_min_score = min_score;
		game.sliders_in_play = new Cross_Slider_Controller[pucks.Length + 1];
		for (int i = 0; i < pucks.Length; i++)
		{
			Cross_Slider_Controller puck = Scenes.Make("Puck").AddComponent<Cross_Slider_Controller>();
			puck.my_player_number = pucks[i].player;
			puck.out_of_play = pucks[i].zone == -1;
			puck.cross_score_1 = pucks[i].zone == 1;
			puck.cross_score_2 = pucks[i].zone == 2;
			puck.cross_score_3 = pucks[i].zone == 3;
			game.sliders_in_play[i] = puck;
		}
		return (bool)Call(game, "Check_Challenge_Condition");
	}

	[Fact]
	public void Zone_knockout_and_star_targets_count_the_right_pucks()
	{
		// Two of the player's pucks in zone 2 meet a target of two there; the computer's don't count.
		Assert.True(Condition("-1", "2", "-1", "-1", "NULL", "-1", (1, 2), (1, 2), (2, 3)));
		Assert.False(Condition("-1", "2", "-1", "-1", "NULL", "-1", (1, 2), (2, 2)));
		// The zone 3 target is held only by the computer's puck, so the zone 1 hit alone fails.
		Assert.False(Condition("1", "-1", "1", "-1", "NULL", "-1", (1, 1), (2, 3)));
		// Knockouts count the layout's pucks off the board.
		Assert.True(Condition("-1", "-1", "-1", "1", "NULL", "-1", (2, -1), (1, 0)));
		// The player's own puck off the board is not a knockout.
		Assert.False(Condition("-1", "-1", "-1", "1", "NULL", "-1", (1, -1)));
		// With the star marker, any puck in any zone counts one towards the minimum score.
		Assert.True(Condition("-1", "-1", "-1", "-1", "*", "3", (1, 1), (2, 2), (1, 3)));
		// Only two pucks lie in zones, and 2 falls short of the minimum of 3.
		Assert.False(Condition("-1", "-1", "-1", "-1", "*", "3", (1, 1), (1, 0), (2, 2)));
	}
}
