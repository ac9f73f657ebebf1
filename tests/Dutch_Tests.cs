/*
 * Drives the sjoelen board through its scenes: a full match against the computer, a passed and a
 * failed challenge, and the scoring rule called directly on a hand-built board. The local
 * Play_Until steps frames and, while the "Resized" scene is loaded, calls Throw_Dutch_Puck on
 * every frame. That call throws only when a puck is waiting and no screen message is up.
 * Start_Challenge and Result share the challenge setup, so the two challenge tests differ only in
 * the minimum score passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Dutch_Tests : Game_Test
{
	/// <summary>When the player's puck waits at the start line, flicks it down the board towards the next gate in turn.</summary>
	static bool Throw_Dutch_Puck()
	{
		DutchPuck_Controller puck = Object.FindObjectsOfType<DutchPuck_Controller>().FirstOrDefault(p => !p.has_been_throw && !p.ai_throw && p.transform.position.z == -84.472f);
		// Returning false here lets Play_Until call this on every frame: a puck already thrown,
		// the computer's puck or an open dialog makes it a no-op.
		if (puck == null || ApplicationModel.wait_for_screen_message) return false;
		// Lanes repeat every four pucks: puck_id 6 gives 6 % 4 = 2 and x = 51 + 22 = 73.
		float lane = 51f + 11f * (puck.puck_id % 4);
		// The flick runs 18 units forward in z at a fixed height; the first test expects the puck
		// past z -72 straight after it.
		Scenes.Flick(new Vector3(lane, 16.31079f, -90f), new Vector3(lane, 16.31079f, -72f));
		return true;
	}

	static void Play_Until(System.Func<bool> done, int frames = 30000)
	{
		// Reaching the frame cap without done() makes the assertion below fail instead of looping
		// on.
		for (int f = 0; f < frames && !done(); f++)
		{
			Scenes.Step();
			if (Application.loadedLevelName == "Resized") Throw_Dutch_Puck();
		}
		Assert.True(done());
	}

	[Fact]
	public void Sjoelen_game_against_the_computer_to_the_victory_scene()
	{
		Open_Menu();
		Find<CrossBoard_Loader>("CrossBoard_Load").LoadDutchBoard();
		Scenes.Step(2);
		Dutchboard_Game_Controls game = Find<Dutchboard_Game_Controls>("DutchGame Controls");
		Assert.True(Find<Camera_Controller>("Main Camera").dutchboard);
		Assert.Equal(30, game.pucks_to_throw.Length);
		Assert.True(Throw_Dutch_Puck());
		DutchPuck_Controller first = Object.FindObjectsOfType<DutchPuck_Controller>().Single();
		Assert.True(first.has_been_throw && first.transform.position.z > -72f);

		int player = 0, computer = 0;
		Play_Until(() =>
		{
			if (Application.loadedLevelName == "VictoryPuck") return true;
			// int.Parse requires both match texts to be numeric on every frame before the victory
			// scene; the last values read are kept for the checks below.
			player = int.Parse(Text_Of("Red_Match"));
			computer = int.Parse(Text_Of("Blue_Match"));
			return false;
		});
		Assert.True(player > 0 && computer > 0);
		// A higher player score expects victory_message 1, anything else 2: 12 to 9 gives 1, and a
		// tie gives 2.
		Assert.Equal(player > computer ? 1 : 2, ApplicationModel.victory_message);
	}

	static Dutchboard_Game_Controls Start_Challenge(string min_score)
	{
		Open_Menu();
		// Preset challenge flags: a pass turns the last character into '#', and a fail leaves them
		// as written here.
		PlayerPrefs.SetString("Challenges", "11111");
		// The seventh argument is min_score, the only value the two challenge tests vary.
		Find<CrossBoard_Loader>("CrossBoard_Load").Load_Challenge("3", "Sjoelen", "Score well.", "Sjoelen", "-1", "3", min_score,
			"-1", "-1", "-1", "-1", "-1", "-1", 4, "ACHIEVEMENT_SJOELEN", "NULL");
		Scenes.Step(2);
		// The challenge opens with its description dialog, which is closed here before play
		// starts.
		Assert.Equal("Score well.", Text_Of("Dialog_Text"));
		Only<General_Dialog>().Close_Dialog();
		return Find<Dutchboard_Game_Controls>("DutchGame Controls");
	}

	static General_YesNo_Dialog Result()
	{
		Play_Until(() => Object.FindObjectsOfType<General_YesNo_Dialog>().Length > 0);
		// One more frame before reading the dialog, which Only requires to be the single one
		// present.
		Scenes.Step();
		return Only<General_YesNo_Dialog>();
	}

	[Fact]
	public void Sjoelen_challenge_passed_unlocks_it_and_retry_plays_it_again()
	{
		Start_Challenge("4");
		// Online mode is switched on so the passed challenge also reports achievement progress,
		// checked below.
		ApplicationModel.online_mode_enabled = true;
		General_YesNo_Dialog result = Result();
		Assert.Equal("Congratulations! You passed the challenge!", result.message);
		Assert.Equal("1111#", PlayerPrefs.GetString("Challenges"));
		Assert.Contains(("ACHIEVEMENT_SJOELEN", 100.0), Social.progress_reported);

		result.Yes_Option();
		Scenes.Step(3);
		// Retry starts again with a single puck on the board.
		Assert.Single(Object.FindObjectsOfType<DutchPuck_Controller>());
		Assert.Equal("2", Text_Of("Red_Round"));
	}

	[Fact]
	public void Sjoelen_challenge_failed_says_so_and_okay_returns_to_the_challenge_screen()
	{
		Start_Challenge("100");
		General_YesNo_Dialog result = Result();
		Assert.StartsWith("Target : 100\nScore : ", result.message);
		Assert.Contains("Sorry, you failed the challenge!", result.message);
		Assert.Equal("11111", PlayerPrefs.GetString("Challenges"));

		result.No_Option();
		Scenes.Step(3);
		Assert.Equal("Resized", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType<Challenge_Selection>());
	}

	[Fact]
	public void Full_sets_count_twenty_and_pucks_outside_the_gates_nothing()
	{
		// Builds a bare game object with one puck per zone string: "1" to "4" set that zone flag,
		// "x" sets the no-score flag, and any other string sets nothing. The private count and
		// list are set by reflection before the private Calculate_Score is invoked.
		int Score(params string[] pucks)
		{
			Dutchboard_Game_Controls game = Scenes.Make("Dutch").AddComponent<Dutchboard_Game_Controls>();
			var placed = pucks.Select(zone =>
			{
				DutchPuck_Controller puck = Scenes.Make("DutchPuck").AddComponent<DutchPuck_Controller>();
				puck.zone1 = zone == "1"; puck.zone2 = zone == "2"; puck.zone3 = zone == "3"; puck.zone4 = zone == "4";
				puck.no_score_zone = zone == "x";
				return puck;
			}).ToArray();
			Set(game, "puck_count", placed.Length);
			Set(game, "pucks_in_play", placed);
			return (int)Call(game, "Calculate_Score");
		}
		Assert.Equal(2 + 2 + 3, Score("1", "1", "2"));
		// From these cases zones 1 to 4 are worth 2, 3, 4 and 1; one puck in each of the four
		// makes a set worth 20, and the spare zone-3 puck adds its 4.
		Assert.Equal(20 + 4, Score("1", "2", "3", "4", "3"));
		Assert.Equal(40 + 1, Score("4", "3", "2", "1", "1", "2", "3", "4", "4"));
		// Pucks with no zone or in the no-score zone add nothing.
		Assert.Equal(0, Score("-", "x", "-"));
	}
}
