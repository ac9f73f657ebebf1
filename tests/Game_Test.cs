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

	/// <summary>The menu scene loaded with its tips hidden, as after a first run that closed them.</summary>
	protected static Main_Menu_Controls Open_Menu(bool tips = false)
	{
		if (!tips) PlayerPrefs.SetInt("HideTutorials", 1);
		Application.LoadLevel("Resized");
		Scenes.Step(2);
		return Find<Main_Menu_Controls>("MainMenuControls");
	}
}
