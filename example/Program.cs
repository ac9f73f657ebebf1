// The start: loads the main menu and plays a single-player crossboard round against the computer,
// printing what the score texts show after each puck, until the victory scene loads.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main()
	{
		Debug.quiet = true;
		Scenes.Register();
		Application.LoadLevel("Resized");
		Scenes.Step(2);
		Scenes.Close_Tips();
		Console.WriteLine(GameObject.Find("Version_Text").GetComponent<Text>().text);

		GameObject.Find("CrossBoard_Load").GetComponent<CrossBoard_Loader>().Load_Crossboard_Single_Player();
		Scenes.Step(2);
		Scenes.Close_Tips();
		Scenes.Choose(1);	// 2 pucks per round
		Scenes.Choose(1);	// 3 points per game
		Scenes.Choose(0);	// the first opponent
		Cross_Game_Controls game = GameObject.Find("CrossGame Controls").GetComponent<Cross_Game_Controls>();

		int shown = -1;
		for (int frame = 0; frame < 100000 && Application.loadedLevelName != "VictoryPuck"; frame++)
		{
			Scenes.Step();
			if (game.count_index != shown)
			{
				shown = game.count_index;
				Console.WriteLine(Score_Line());
			}
			Cross_Slider_Controller puck = game.count_index >= 0 && game.count_index < game.round_slider_count ? game.sliders_in_play[game.count_index] : null;
			if (puck != null && puck.my_player_number == 1 && puck.active_counter && puck.stop_counter == 0
				&& puck.GetComponent<Rigidbody>().velocity.magnitude == 0f && !ApplicationModel.wait_for_screen_message)
			{
				Vector3 start = puck.transform.position;
				Scenes.Flick(new Vector3(start.x, start.y, -6.95f), new Vector3(start.x, start.y, -6.40f));
			}
		}
		if (Application.loadedLevelName != "VictoryPuck") return 1;
		Scenes.Step(2);
		Console.WriteLine(GameObject.Find("Victory_Message").GetComponent<Text>().text.Replace("\n", " "));
		return 0;
	}

	static string Score_Line()
	{
		string Show(string name) => GameObject.Find(name) == null ? string.Empty : GameObject.Find(name).GetComponent<Text>().text;
		return Show("Red_Score") + Show("Red_Match") + " (round " + Show("Red_Round") + ")   " + Show("Blue_Score") + Show("Blue_Match") + " (round " + Show("Blue_Round") + ")";
	}
}
