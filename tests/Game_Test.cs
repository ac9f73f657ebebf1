using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh: the engine emptied and the game's statics at their start values.</summary>
public abstract class Game_Test
{
	static readonly Dictionary<FieldInfo, object> start_values = typeof(ApplicationModel).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

	protected Game_Test()
	{
		Scenes.Register();
		foreach (var pair in start_values) pair.Key.SetValue(null, pair.Value);
		UnityEngine.Debug.quiet = true;
		UnityEngine.Random.InitState(7);
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static T Only<T>() where T : Component => Object.FindObjectsOfType<T>().Single();
	protected static string Text_Of(string name) => Find<Text>(name).text;

	protected static object Call(object target, string method, params object[] args) =>
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);

	protected static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>Opens a board game from the menu through CrossBoard_Loader and taps the settings chosen.</summary>
	protected static Cross_Game_Controls Start_Board(System.Action<CrossBoard_Loader> load, params int[] choices)
	{
		Open_Menu();
		load(Find<CrossBoard_Loader>("CrossBoard_Load"));
		Scenes.Step(2);
		foreach (int option in choices) Scenes.Choose(option);
		return Find<Cross_Game_Controls>("CrossGame Controls");
	}

	/// <summary>Runs frames until the condition holds, throwing the player's pucks on the way.</summary>
	protected static void Play_Until(Cross_Game_Controls game, System.Func<bool> done, int frames = 20000)
	{
		for (int f = 0; f < frames && !done(); f++)
		{
			Scenes.Step();
			if (Application.loadedLevelName == "Resized") Scenes.Throw_For_Player(game);
		}
		Assert.True(done());
	}

	/// <summary>Plays on to the victory scene and gives the match scores shown last.</summary>
	protected static (int player, int computer) Play_To_Victory(Cross_Game_Controls game)
	{
		int player = 0, computer = 0;
		Play_Until(game, () =>
		{
			if (Application.loadedLevelName == "VictoryPuck") return true;
			int.TryParse(Text_Of("Red_Match"), out player);
			int.TryParse(Text_Of("Blue_Match"), out computer);
			return false;
		}, 60000);
		return (player, computer);
	}

	/// <summary>The menu scene loaded with its tips hidden, as after a first run that closed them.</summary>
	protected static Main_Menu_Controls Open_Menu(bool tips = false)
	{
		if (!tips) PlayerPrefs.SetInt("HideTutorials", 1);
		Application.LoadLevel("Resized");
		Scenes.Step(2);
		return Find<Main_Menu_Controls>("MainMenuControls");
	}
}
