/*
 * Covers the victory scene, the exclamation effect and the board editor. The victory tests set
 * ApplicationModel.victory_message and the skins before loading "VictoryPuck", then read the
 * message text, the cheer sound and which top carries which texture. The editor test clicks board
 * points turned into screen positions, checks the pucks list in each mode, saves a layout file and
 * switches between the three board rooms.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Victory_Tests : Game_Test
{
	/// <summary>
	/// Texture of the first mesh renderer under the named object.
	/// </summary>
	static Texture Top_Skin(string top) => GameObject.Find(top).GetComponentInChildren<MeshRenderer>().material.GetTexture("_MainTex");

	[Fact]
	public void A_win_cheers_and_puts_the_players_skin_on_the_winning_top()
	{
		// victory_message 1 gives the win text, 2 the loss text and 0 the error text, as the three
		// checks show.
		ApplicationModel.victory_message = 1;
		ApplicationModel.puck_skin = "Japan";
		Application.LoadLevel("VictoryPuck");
		Scenes.Step(2);
		Assert.Equal("Congratulations\nYou Won!", Text_Of("Victory_Message"));
		Assert.Contains("CrowdCheering", AudioSource.played);
		// On a win the plain top loses its mesh and a Top(Clone) child carries the player's skin,
		// while the sad top keeps its mesh and its blue texture.
		Assert.Null(Find<MeshFilter>("Top1:pCylinder1").mesh);
		Assert.Equal("Japan", GameObject.Find("Top1:pCylinder1").transform.Find("Top(Clone)/Top1:pCylinder1").GetComponent<MeshRenderer>().material.GetTexture("_MainTex").name);
		Assert.NotNull(Find<MeshFilter>("SadTop1:pCylinder1").mesh);
		Assert.Equal("BlueTop1", Top_Skin("SadTop1:pCylinder1").name);

		// The menu scene is loaded at once, with no frame stepped.
		Only<Victory_Scripts>().Load_Main_Menu();
		Assert.Equal("Resized", Application.loadedLevelName);
	}

	[Fact]
	public void A_loss_or_no_result_shows_its_text()
	{
		ApplicationModel.victory_message = 2;
		ApplicationModel.puck_skin_opp = "Spain";
		Application.LoadLevel("VictoryPuck");
		Scenes.Step();
		Assert.Equal("Too bad!\nYour opponent won!", Text_Of("Victory_Message"));
		Assert.DoesNotContain("CrowdCheering", AudioSource.played);
		// A loss leaves the two tops' meshes as a win does.
		Assert.Null(Find<MeshFilter>("Top1:pCylinder1").mesh);
		Assert.NotNull(Find<MeshFilter>("SadTop1:pCylinder1").mesh);

		Scenes.Register();
		ApplicationModel.victory_message = 0;
		Application.LoadLevel("VictoryPuck");
		Scenes.Step();
		Assert.Equal("Error! Error!\nWho won?", Text_Of("Victory_Message"));
		// With no result, the plain top keeps its red texture.
		Assert.Equal("RedTop1", Top_Skin("Top1:pCylinder1").name);
	}

	[Fact]
	public void Victory_confetti_falls_every_frame_and_the_bang_pushes_fifty_flakes()
	{
		Application.LoadLevel("VictoryPuck");
		Scenes.Step();
		// The first frame's bang gives 50 flakes velocities with no negative x or z.
		Assert.Equal(50, Object.FindObjectsOfType<Rigidbody>().Count(r => r.name == "Flake(Clone)" && r.velocity.x >= 0 && r.velocity.z >= 0));
		Scenes.Step(10);
		// Falling flakes come four to a frame: the 11 frames so far give 44.
		Assert.Equal(44, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Victory_Confetti_Flake(Clone)"));
		// All but the four made in the last frame have fallen.
		Assert.Equal(40, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Victory_Confetti_Flake(Clone)" && t.position.y < 3f));
		Scenes.Step(200);
		// The bang's flakes are all gone within 200 more frames.
		Assert.Empty(Object.FindObjectsOfType<Transform>().Where(t => t.name == "Flake(Clone)"));
	}

	[Fact]
	public void Exclamations_clear_themselves_and_leave_confetti_that_clears_too()
	{
		GameObject camera = Scenes.Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Produce_Render>();
		// A tagged main camera with Produce_Render and a TestDeclare object are set up before the
		// exclamation is created.
		Scenes.Make("Declare").AddComponent<TestDeclare>();
		// A message with stagger off animates all its letters at once and clears itself.
		GameObject together = (GameObject)Object.Instantiate(Resources.Load("GUI/Exclaim"));
		Exclaim_Generator unstaggered = together.GetComponentInChildren<Exclaim_Generator>();
		unstaggered.exclamation_string = "Ok";
		unstaggered.stagger = false;
		unstaggered.delete_flag = true;
		Scenes.Step(2);
		Assert.Equal(2, Object.FindObjectsOfType<Text>().Count(t => t.text == "G"));
		Assert.Equal(2, Object.FindObjectsOfType<Text>().Count(t => t.text == "!"));
		Assert.NotNull(GameObject.Find("Ex2"));
		Assert.Single(Object.FindObjectsOfType<Exclaim_Back_Script>());

		Scenes.Step(160);
		Assert.Null(GameObject.Find("Ex1"));
		Assert.Null(GameObject.Find("Ex2"));
		// After 160 frames both letter objects are gone, and 1600 Timed_Eraser objects remain.
		Assert.Equal(1600, Object.FindObjectsOfType<Timed_Eraser>().Length);
		Assert.Null(GameObject.Find("Confetti"));
		// The box's bounce has calmed down to the size it was given.
		Assert.Equal(new Vector3(3f, 2f, 1f), Only<Exclaim_Back_Script>().GetComponentInChildren<Image>().transform.localScale);

		Scenes.Step(360);
		Assert.Empty(Object.FindObjectsOfType<Timed_Eraser>());
		// delete_flag was set, and by now the prefab root is destroyed; Unity's overloaded ==
		// reports a destroyed object as null.
		Assert.True(together == null);
	}
}

public class Editor_Tests : Game_Test
{
	static void Click(Vector3 board_point)
	{
		// Each click first waits 30 frames, then holds the button down for exactly one frame.
		Scenes.Step(30);
		Input.mousePosition = Camera.main.WorldToScreenPoint(board_point);
		Input.SetMouseButton(0, true);
		Scenes.Step();
		Input.SetMouseButton(0, false);
	}

	[Fact]
	public void Editor_places_moves_and_deletes_pucks_and_saves_the_layout()
	{
		Open_Menu().Load_Editor();
		Scenes.Step();
		Editor_Camera editor = Only<Editor_Camera>();
		Assert.Equal("Create", Text_Of("Editor_Mode_Message"));

		Click(new Vector3(38.9f, 0.85f, 0f));
		Click(new Vector3(39.5f, 0.85f, 1f));
		// Create mode adds a puck at each click; positions are checked to two decimal places.
		Assert.Equal(2, editor.pucks.Count);
		Assert.Equal(38.9f, editor.pucks[0].transform.position.x, 2);
		Assert.Equal(0f, editor.pucks[0].transform.position.z, 2);

		// A click on a placed puck deletes it in Delete mode and picks it up in Move mode.
		editor.DeleteMode();
		Click(new Vector3(39.5f, 0.85f, 1f));
		// Delete mode destroys the puck but leaves its slot in the list, so the count is
		// unchanged.
		Assert.True(editor.pucks[1] == null);
		Assert.NotNull(editor.pucks[0]);

		editor.MoveMode();
		Assert.Equal("Move", Text_Of("Editor_Mode_Message"));
		Click(new Vector3(38.9f, 0.85f, 0f));
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(38.5f, 0.85f, 2f));
		Scenes.Step(2);
		// A picked-up puck follows the mouse.
		Assert.Equal(2f, editor.pucks[0].transform.position.z, 2);
		// A second click drops it there.
		Click(new Vector3(38.5f, 0.85f, 2f));
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(39f, 0.85f, 0f));
		Scenes.Step(2);
		// After the drop, moving the mouse no longer moves the puck.
		Assert.False(editor.pickup);
		Assert.Equal(2f, editor.pucks[0].transform.position.z, 2);

		// Walks up from the working directory to the first folder holding BoardLayouts, since
		// SaveBoard writes relative to the working directory.
		string root = Directory.GetCurrentDirectory();
		while (!Directory.Exists(Path.Combine(root, "BoardLayouts"))) root = Path.GetDirectoryName(root);
		string previous = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(root);
		string saved = null;
		try
		{
			editor.SaveBoard();
			saved = Directory.GetFiles("BoardLayouts", "CB1*").Single();
			// The layout is one line of '|'-separated fields; the first two, past a two-character
			// prefix, hold x and z.
			string[] line = File.ReadAllLines(saved).Single().Split('|');
			Assert.Equal(38.5f, float.Parse(line[0].Substring(2)), 2);
			Assert.Equal(2f, float.Parse(line[1].Substring(2)), 2);
		}
		finally
		{
			// The saved file is deleted and the working directory restored even when an assertion
			// fails.
			if (saved != null) File.Delete(saved);
			Directory.SetCurrentDirectory(previous);
		}

		// Each board load replaces the previous room after one frame.
		editor.Load_Shuffleboard();
		Scenes.Step();
		Assert.Null(GameObject.Find("CrossboardRoom"));
		Assert.NotNull(GameObject.Find("ShuffleboardRoom"));
		editor.Load_Angleboard();
		Scenes.Step();
		Assert.Null(GameObject.Find("ShuffleboardRoom"));
		Assert.NotNull(GameObject.Find("AngleBoardRoom"));
		editor.Load_Crossboard();
		Scenes.Step();
		Assert.Null(GameObject.Find("AngleBoardRoom"));
		Assert.NotNull(GameObject.Find("CrossboardRoom"));
	}
}
