/*
 * Drives whole board games a frame at a time and checks the rules the game controller keeps: who
 * throws first, how each board variant ranks and scores pucks, tournament unlocks and reports, and
 * shot commentary. Board_Tests starts each game through a loader lambda passed to Start_Board,
 * then advances frames with Play_Until or Scenes.Step before reading controller fields.
 * Round_Score_Tests skips play entirely. It fills the controller's parallel arrays by hand and
 * calls Calculate_Current_Score by name, so each scoring rule can be traced with exact distances
 * and zones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Board_Tests : Game_Test
{
	/// <summary>
	/// A finished game must land on the VictoryPuck scene with no draw, and victory_message must
	/// name the winner. It is 1 when the player's score is higher and 2 when the computer's is, so
	/// (3, 1) expects 1 and (1, 3) expects 2.
	/// </summary>
	static void Assert_Victory_Matches((int player, int computer) score)
	{
		Assert.Equal("VictoryPuck", Application.loadedLevelName);
		Assert.NotEqual(score.player, score.computer);
		Assert.Equal(score.player > score.computer ? 1 : 2, ApplicationModel.victory_message);
	}

	[Fact]
	public void Crossboard_match_against_the_computer_from_settings_to_victory()
	{
		// These settings expand into two sliders per game, three points per game and four throws
		// per round.
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Crossboard_Single_Player(), 1, 1, 0);
		Assert.Equal(2, game.sliders_per_game);
		Assert.Equal(3, game.points_per_game);
		Assert.Equal(4, game.round_slider_count);

		// The computer throws first, from a side of its own choosing, towards the centre.
		Play_Until(game, () => game.count_index == 1);
		// Slot 0 of sliders_in_play holds the first puck thrown. It belongs to the computer
		// (player 2), and its current_distance must equal its straight-line distance to
		// target_centre to three decimal places.
		Cross_Slider_Controller computer = game.sliders_in_play[0];
		Assert.Equal(2, computer.my_player_number);
		Assert.Equal(Vector3.Distance(computer.transform.position, game.target_centre), computer.current_distance, 3);

		// The arrows move the player's puck to the next side of the board and back.
		Play_Until(game, () => Scenes.Players_Puck(game) != null && !game.arrow_movement);
		Cross_Slider_Controller mine = Scenes.Players_Puck(game);
		Scenes.Step(30);
		game.Camera_Right();
		Scenes.Step();
		Assert.Equal(1, mine.current_location);
		Assert.True(mine.transform.position.x > 48f);
		Scenes.Step(30);
		game.Camera_Left();
		Scenes.Step(30);
		Assert.Equal(0, mine.current_location);

		// A flick up the run throws it.
		Assert.True(Scenes.Throw_For_Player(game));
		Assert.True(mine.GetComponent<Rigidbody>().velocity.z > 0f);

		Assert_Victory_Matches(Play_To_Victory(game));
	}

	[Fact]
	public void Zoom_and_sensitivity_buttons_in_a_game()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Crossboard_Single_Player(), 0, 0, 0);
		Scenes.Step();
		// The magnifier toggles the overlay: the first press hides the menu button and the score
		// text, and the second press shows the menu button again.
		Find<Button>("MagnifyButton").onClick.Invoke();
		Assert.Null(GameObject.Find("MainMenuButton"));
		Assert.Null(GameObject.Find("Red_Score"));
		Find<Button>("MagnifyButton").onClick.Invoke();
		Assert.NotNull(GameObject.Find("MainMenuButton"));

		// Opening the sensitivity menu sets sense_menu and hides its own button one frame later;
		// after Close_Menu the button is found again only after two frames.
		Find<Button>("SenseButton").onClick.Invoke();
		Assert.NotNull(game.sense_menu);
		Scenes.Step();
		Assert.Null(GameObject.Find("SenseButton"));
		game.sense_menu.GetComponent<SensitivityMenu>().Close_Menu();
		Scenes.Step(2);
		Assert.NotNull(GameObject.Find("SenseButton"));
	}

	[Fact]
	public void Shuffleboard_ranks_by_how_far_up_the_run_a_scoring_puck_lies()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Shuffleboard_Single_Player(), 0, 0, 0);
		Play_Until(game, () => game.count_index == 1);
		Cross_Slider_Controller computer = game.sliders_in_play[0];
		// A puck with any of the three scoring flags ranks by 8 minus its z, so a puck further up
		// the run gets a smaller distance: z 6.5 gives 1.5. A puck with none of the flags gets
		// 7777777.
		bool scoring = computer.cross_score_1 || computer.cross_score_2 || computer.cross_score_3;
		Assert.Equal(scoring ? 8f - computer.transform.position.z : 7777777f, computer.current_distance, 3);
		Assert_Victory_Matches(Play_To_Victory(game));
	}

	[Fact]
	public void Shuffleboard_puck_stopping_short_of_the_scoring_areas_is_cleared_and_scores_nothing()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Shuffleboard_Single_Player(), 0, 0, 0);
		Play_Until(game, () => Scenes.Players_Puck(game) != null);
		Cross_Slider_Controller mine = Scenes.Players_Puck(game);
		// The gentle flick of Play_Until stops it short of zone 1.
		Play_Until(game, () => mine == null);
		Assert.True(mine.no_score_zone && mine.transform.position.z < 3f);
		Scenes.Step();
		// Red's match score is left at 0 because the cleared puck added nothing.
		Assert.Equal("0", Text_Of("Red_Match"));
	}

	[Fact]
	public void Angleboard_turns_the_puck_into_lanes_ranked_by_x()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Angleboard_Single_Player(), 0, 0, 0);
		Play_Until(game, () => game.count_index == 1);
		Cross_Slider_Controller computer = game.sliders_in_play[0];
		// The computer's puck may already be cleared; while it is present, it lies left of the
		// lane limit and its distance is its x.
		if (computer != null)
		{
			Assert.True(computer.transform.position.x < 36.786f);
			Assert.Equal(computer.transform.position.x, computer.current_distance, 3);
		}
		Assert_Victory_Matches(Play_To_Victory(game));
	}

	[Fact]
	public void Bounceboard_scores_each_puck_by_its_landing_zone()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Bounceboard_Tournament(), 0);
		// With one point per game, a single round settles the match.
		game.points_per_game = 1;
		Play_Until(game, () => game.count_index == 1);
		Cross_Slider_Controller computer = game.sliders_in_play[0];
		// The landing zone is the puck's z truncated plus one, so z 2.7 gives zone 3, and that
		// zone is also blue's round score.
		Assert.Equal((int)computer.transform.position.z + 1, computer.bounce_score);
		Assert.Equal(computer.bounce_score, game.blue_score);
		Assert_Victory_Matches(Play_To_Victory(game));
	}

	[Fact]
	public void Demolition_pucks_are_cleared_after_their_throw()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Demolitionboard_Single_Player(), 0, 0, 0);
		// The demolition board starts with a Stack clone, and the first thrown puck is flagged
		// demolition_game and gone one frame later.
		Assert.NotNull(GameObject.Find("Stack(Clone)"));
		Play_Until(game, () => game.count_index == 1);
		Assert.True(game.sliders_in_play[0].demolition_game);
		Scenes.Step();
		Assert.True(game.sliders_in_play[0] == null);
	}

	[Fact]
	public void Tournament_fixes_the_settings_and_a_win_unlocks_the_next_opponent()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Crossboard_Tournament(), 0);
		Scenes.Step(2);
		ApplicationModel.online_mode_enabled = true;
		// A tournament ignores the chosen settings and fixes five sliders and 15 points per game.
		Assert.Equal(5, game.sliders_per_game);
		Assert.Equal(15, game.points_per_game);
		// Setting the match score and game_over by name ends the game on the next frame without
		// any play.
		Set(game, "red_match_score", 15);
		Set(game, "game_over", true);
		Scenes.Step();
		Assert.Equal(1, ApplicationModel.victory_message);
		// The win lifts CrossLevel from 0 to 1 and reports the first cross achievement at 100.
		Assert.Equal(1, PlayerPrefs.GetInt("CrossLevel"));
		Assert.Contains(("CROSS_ACHIEVEMENT_ID_1", 100.0), Social.progress_reported);
		// The leaderboard score is the game's points, then the unused throwing time.
		Assert.Equal(("CROSS_LEADERBOARD_ID", 15L * 1000000 + 150 * 10000), Social.scores_reported.Single());

		Scenes.Register();
		game = Start_Board(loader => loader.Load_Shuffleboard_Tournement(), 0);
		Scenes.Step(2);
		Set(game, "blue_match_score", 15);
		Set(game, "game_over", true);
		Scenes.Step();
		Assert.Equal(2, ApplicationModel.victory_message);
		// The computer won, so ShuffleLevel stays 0 and no achievement is sent, yet the
		// leaderboard still gets 1,500,000: red has no points, so only the time part remains.
		Assert.Equal(0, PlayerPrefs.GetInt("ShuffleLevel"));
		Assert.Empty(Social.progress_reported);
		Assert.Equal(("SHUFFLE_LEADERBOARD_ID", 150L * 10000), Social.scores_reported.Single());

		Scenes.Register();
		// A saved level of 2 rises to 3 on a win.
		PlayerPrefs.SetInt("BounceLevel", 2);
		game = Start_Board(loader => loader.Load_Bounceboard_Tournament(), 0);
		Scenes.Step(2);
		Set(game, "red_match_score", 15);
		Set(game, "game_over", true);
		Scenes.Step();
		Assert.Equal(3, PlayerPrefs.GetInt("BounceLevel"));

		// Past the seventh opponent a win still counts, with no achievement left to report.
		Scenes.Register();
		// A saved level of 7 still rises to 8.
		PlayerPrefs.SetInt("AngleLevel", 7);
		game = Start_Board(loader => loader.Load_Angleboard_Tournament(), 0);
		Scenes.Step(2);
		ApplicationModel.online_mode_enabled = true;
		Set(game, "red_match_score", 15);
		Set(game, "game_over", true);
		Scenes.Step();
		Assert.Equal(8, PlayerPrefs.GetInt("AngleLevel"));
		Assert.Empty(Social.progress_reported);
	}

	[Fact]
	public void Shot_comment_follows_a_throw_only_with_puck_messages_on()
	{
		Cross_Game_Controls game = Start_Board(loader => loader.Load_Crossboard_Single_Player(), 0, 0, 0);
		// The test waits until an Add_Commentary object appears after a throw.
		Play_Until(game, () => Object.FindObjectsOfType<Add_Commentary>().Length > 0);
		Scenes.Step();
		// One frame later the game is held on the screen message, with both exclamations and a
		// single backing shown.
		Assert.True(ApplicationModel.wait_for_screen_message);
		Assert.NotNull(GameObject.Find("Ex1"));
		Assert.NotNull(GameObject.Find("Ex2"));
		Assert.Single(Object.FindObjectsOfType<Exclaim_Back_Script>());
		// The throw count is stored so the test can check that play resumes only after the message
		// clears, moving on by one two frames later.
		int waiting = game.count_index;
		Play_Until(game, () => !ApplicationModel.wait_for_screen_message, 1000);
		Assert.Null(GameObject.Find("Ex1"));
		Assert.Empty(Object.FindObjectsOfType<Add_Commentary>());
		Scenes.Step(2);
		Assert.Equal(waiting + 1, game.count_index);

		Scenes.Register();
		// With PostPuckMessages saved as 0, no commentary exists ten frames after the first throw.
		PlayerPrefs.SetInt("PostPuckMessages", 0);
		game = Start_Board(loader => loader.Load_Crossboard_Single_Player(), 0, 0, 0);
		Play_Until(game, () => game.count_index == 1);
		Scenes.Step(10);
		Assert.Empty(Object.FindObjectsOfType<Add_Commentary>());
	}
}

public class Round_Score_Tests : Game_Test
{
	/// <summary>A controller between throws, with these pucks already thrown (player, distance, zone or 0).</summary>
	static Cross_Game_Controls Round(params (int player, float distance, int zone)[] pucks)
	{
		// count_index equals the number of pucks already thrown. Each array has one extra slot,
		// left unfilled by the loop.
		Cross_Game_Controls game = Scenes.Make("CrossGame Controls").AddComponent<Cross_Game_Controls>();
		game.crossboard = true;
		game.count_index = pucks.Length;
		game.sliders_in_play = new Cross_Slider_Controller[pucks.Length + 1];
		game.distance = new float[pucks.Length + 1];
		game.sort_distance = new float[pucks.Length + 1];
		game.player_puck = new int[pucks.Length + 1];
		for (int i = 0; i <= pucks.Length; i++) game.distance[i] = game.sort_distance[i] = 9999;
		for (int i = 0; i < pucks.Length; i++)
		{
			Cross_Slider_Controller puck = Scenes.Make("Puck " + i).AddComponent<Cross_Slider_Controller>();
			puck.my_player_number = pucks[i].player;
			puck.current_distance = pucks[i].distance;
			// One zone number sets both bounce_score and the matching cross_score flag, so a
			// single tuple serves both crossboard and bounceboard scoring. Zone 0 sets no flag,
			// and zones above 5 set only bounce_score.
			puck.bounce_score = pucks[i].zone;
			puck.cross_score_1 = pucks[i].zone == 1;
			puck.cross_score_2 = pucks[i].zone == 2;
			puck.cross_score_3 = pucks[i].zone == 3;
			puck.cross_score_4 = pucks[i].zone == 4;
			puck.cross_score_5 = pucks[i].zone == 5;
			game.sliders_in_play[i] = puck;
			game.player_puck[i] = pucks[i].player;
		}
		return game;
	}

	static (int red, int blue) Score(Cross_Game_Controls game)
	{
		// The private scoring method is called by name, and the result is read back from red_score
		// and blue_score.
		Call(game, "Calculate_Current_Score");
		return (game.red_score, game.blue_score);
	}

	[Fact]
	public void Nearest_side_scores_its_pucks_nearer_than_the_other_sides_best()
	{
		// Red's 4 counts; red's 2 lies behind blue's 3; blue's puck in no zone is passed over.
		Assert.Equal((4, 0), Score(Round((1, 0.5f, 4), (2, 1.0f, 3), (1, 1.5f, 2), (2, 0.1f, 0))));
		// Blue's 5 at 0.2 is nearer than red's only puck at 2.0, so blue takes 5 and red scores
		// nothing.
		Assert.Equal((0, 5), Score(Round((1, 2.0f, 1), (2, 0.2f, 5))));
		// Two of one side's pucks at the same distance both count.
		Assert.Equal((10, 0), Score(Round((1, 0.3f, 5), (1, 0.3f, 5), (2, 2.1f, 1))));
		// With no puck in a zone, neither side scores, whatever the distances.
		Assert.Equal((0, 0), Score(Round((1, 3f, 0), (2, 4f, 0))));
	}

	[Fact]
	public void Star_challenges_count_one_a_puck_and_bounce_adds_landing_zones()
	{
		// Both of red's pucks (0.2 and 2.0) lie nearer than blue's 2.2. Under the star marker each
		// counts one whatever its zone, so red gets 2, not 5 plus 1.
		Cross_Game_Controls star = Round((1, 0.2f, 5), (1, 2.0f, 1), (2, 2.2f, 1));
		star.challenge_marker = "*";
		Assert.Equal((2, 0), Score(star));

		// In bounceboard scoring, distances don't matter: red adds 3 + 5 = 8, blue gets 4, and the
		// player -1 puck in zone 9 counts for neither side.
		Cross_Game_Controls bounce = Round((1, 0f, 3), (2, 0f, 4), (1, 0f, 5), (-1, 0f, 9));
		bounce.crossboard = false;
		bounce.bounceboard = true;
		Assert.Equal((8, 4), Score(bounce));
	}
}
