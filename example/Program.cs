// The start: loads the splash screen, which leads to the main menu, and plays a single-player
// crossboard round against the computer, printing what the score texts show after each puck, until
// the victory scene loads.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main()
	{
		Debug.quiet = true;
		Scenes.Register();
		Application.LoadLevel("Splash");
		for (int frame = 0; frame < 1000 && Application.loadedLevelName != "Resized"; frame++) Scenes.Step();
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
			Scenes.Throw_For_Player(game);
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
