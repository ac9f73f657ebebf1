using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Shuffle_Game_Tests : Game_Test
{
	static Slider_Controller Waiting_Puck() =>
		Object.FindObjectsOfType<Slider_Controller>().FirstOrDefault(p => p.active_counter && p.stop_counter == 0 && p.GetComponent<Rigidbody>().velocity.magnitude == 0f);

	/// <summary>Eases the waiting puck across to a lane with too slow a drag, flicks it towards the aim and waits for the next puck.</summary>
	static void Throw(float lane, float aim_x, float aim_z)
	{
		Scenes.Flick(new Vector3(0f, 1.63f, 1.4f), new Vector3(lane, 1.63f, 1.5f), 40);
		Scenes.Step(40);
		Scenes.Flick(new Vector3(lane, 1.63f, 1.3f), new Vector3(aim_x, 1.63f, aim_z), 4);
		for (int frame = 0; frame < 2000 && Waiting_Puck() == null; frame++) Scenes.Step();
	}

	[Fact]
	public void Older_local_game_alternates_red_and_blue_to_the_menus_game_over()
	{
		Main_Menu_Controls menu = Open_Menu();
		menu.New_Game();
		Assert.False(Find<Canvas>("MainMenuControls").enabled);
		Assert.True(Find<Canvas>("Score_GUI").enabled);
		Scenes.Step(2);
		Slider_Controller red = Waiting_Puck();
		Assert.Equal("RedPuck 0", red.name);

		// Too slow a flick eases the puck back to the line.
		Scenes.Flick(new Vector3(0f, 1.63f, 1.3f), new Vector3(0f, 1.63f, 1.5f), 40);
		Assert.Equal(Vector3.zero, red.GetComponent<Rigidbody>().velocity);
		Scenes.Step(30);
		Assert.Equal(1.4f, red.transform.position.z, 3);

		// Nor is a drag up the table pulled back before the finger lifts.
		foreach ((float z, TouchPhase phase) in new[] { (1.4f, TouchPhase.Began), (1.6f, TouchPhase.Moved), (1.9f, TouchPhase.Moved), (1.7f, TouchPhase.Moved), (1.7f, TouchPhase.Ended) })
		{
			Input.touches = new[] { new Touch { position = Camera.main.WorldToScreenPoint(new Vector3(0f, 1.63f, z)), phase = phase } };
			Scenes.Step();
		}
		Input.touches = new Touch[0];
		Assert.Equal(Vector3.zero, red.GetComponent<Rigidbody>().velocity);
		Scenes.Step(30);

		// A round whose last puck, blue's, is the best goes to blue: red in zone 2, blue off the
		// side of the table, red in zone 1 behind the first, blue's last in zone 3.
		Throw(-0.2f, -0.2f, 1.78f);
		Assert.True(red.zone2);
		Assert.Equal("BluePuck 1", Waiting_Puck().name);
		Throw(-0.2f, 0.2f, 1.6f);
		Throw(-0.2f, -0.2f, 1.695f);
		Throw(0.2f, 0.2f, 1.97f);
		Assert.Equal("Red: 0   0", Text_Of("Red_Score"));
		Assert.Equal("Blue: 3   0", Text_Of("Blue_Score"));

		for (int frame = 0; frame < 20000 && !Find<Canvas>("GameOver").enabled; frame++)
		{
			Scenes.Step();
			if (Waiting_Puck() != null) Scenes.Flick(new Vector3(0f, 1.63f, 1.3f), new Vector3(0.02f, 1.63f, 1.9f));
		}
		Assert.True(Find<Canvas>("GameOver").enabled);
		Assert.Matches("^(Red|Blue) wins!$", Text_Of("VictoryMessage"));
		int Match(string side) => int.Parse(Text_Of(side + "_Score").Split(' ')[1]);
		string winner = Text_Of("VictoryMessage").Split(' ')[0], loser = winner == "Red" ? "Blue" : "Red";
		Assert.True(Match(winner) > 5 && Match(winner) > Match(loser));

		menu.End_Game();
		Assert.True(Find<Canvas>("MainMenuControls").enabled);
		Assert.False(Find<Canvas>("GameOver").enabled);
		Scenes.Step();
		Assert.Empty(Object.FindObjectsOfType<Game_Controller>());
	}

	[Fact]
	public void Reset_reloads_the_shuffle_scene_and_the_menu_button_the_menu()
	{
		Open_Menu();
		Find<ResetButton>("ResetButton").Reset_Game();
		Assert.Equal("Shuffle", Application.loadedLevelName);
		Scenes.Step(2);
		Assert.Single(Object.FindObjectsOfType<Game_Controller>());
		Find<Menu_Button>("MainMenuButton").Game_Menu_Button();
		Assert.Equal("Resized", Application.loadedLevelName);
	}
}
