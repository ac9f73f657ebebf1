// The host part: plays Unity's role for the scripts. It builds what the game's scenes and prefabs
// would hold (the objects the scripts look up by name, with the components and children they ask
// for; no art, nothing visual), registers them with the engine stand-in, and reports the pucks'
// trigger contacts with SendMessage, as Unity's physics would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	// The crossboard's centre, where Cross_Game_Controls aims.
	static readonly Vector3 cross_centre = new Vector3(38.974f, 0.81665f, 2.7361f);

	// Trigger areas by zone object name: a puck whose position is inside gets OnTriggerEnter.
	static readonly Dictionary<string, Func<Vector3, bool>> areas = new Dictionary<string, Func<Vector3, bool>>();
	static readonly HashSet<(GameObject, Collider)> inside = new HashSet<(GameObject, Collider)>();

	/// <summary>Registers every scene and prefab and empties the engine, as a fresh start.</summary>
	public static void Register()
	{
		Engine.Reset();
		inside.Clear();

		Engine.RegisterScene("Splash", () => Make("Splash").AddComponent<Splash_Timer>());
		Engine.RegisterScene("Resized", () => Build_Menu());
		Engine.RegisterScene("Shuffle", () => { Build_Menu(); UnityEngine.Object.Instantiate(Resources.Load("Game_Controls")); });
		Engine.RegisterScene("VictoryPuck", Build_Victory);
		Engine.RegisterScene("Editor", Build_Editor);

		Register_Rooms();
		Register_Pucks();
		Register_Gui();
		Register_Games();
	}

	/// <summary>Runs frames, reporting trigger contacts after each.</summary>
	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
			Report_Contacts();
		}
	}

	static void Report_Contacts()
	{
		var zones = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => areas.ContainsKey(g.name)).ToList();
		var pucks = UnityEngine.Object.FindObjectsOfType<Rigidbody>().Select(r => r.GetComponentInChildren<Collider>()).Where(c => c != null).ToList();
		inside.RemoveWhere(pair => pair.Item1 == null || pair.Item2 == null);
		foreach (GameObject zone in zones)
		{
			foreach (Collider puck in pucks)
			{
				bool now = areas[zone.name](puck.transform.position);
				bool was = inside.Contains((zone, puck));
				if (now && !was) { inside.Add((zone, puck)); zone.SendMessage("OnTriggerEnter", puck); }
				if (!now && was) { inside.Remove((zone, puck)); zone.SendMessage("OnTriggerExit", puck); }
			}
		}
	}

	// ---- the player's hand ----

	/// <summary>A finger put down at one point of the board, dragged to another in steps, and lifted.</summary>
	public static void Flick(Vector3 from, Vector3 to, int steps = 6)
	{
		Touch_At(from, TouchPhase.Began);
		Step();
		for (int i = 0; i <= steps; i++)
		{
			Touch_At(from + (to - from) * ((float)i / steps), TouchPhase.Moved);
			Step();
		}
		Touch_At(to, TouchPhase.Ended);
		Step();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// When the player's puck waits on its run in a board game, flicks it up the run and reports
	/// whether it did.
	/// </summary>
	public static bool Throw_For_Player(Cross_Game_Controls game)
	{
		Cross_Slider_Controller puck = Players_Puck(game);
		if (puck == null) return false;
		Vector3 start = puck.transform.position;
		Flick(new Vector3(start.x, start.y, -6.8f), new Vector3(start.x, start.y, -6.4f));
		return true;
	}

	/// <summary>The player's puck waiting on its run to be thrown, if there is one.</summary>
	public static Cross_Slider_Controller Players_Puck(Cross_Game_Controls game)
	{
		Cross_Slider_Controller puck = game.count_index >= 0 && game.count_index < game.sliders_in_play.Length ? game.sliders_in_play[game.count_index] : null;
		if (puck == null || puck.my_player_number != 1 || !puck.active_counter || puck.stop_counter != 0
			|| puck.GetComponent<Rigidbody>().velocity.magnitude != 0f || ApplicationModel.wait_for_screen_message) return null;
		return puck;
	}

	static void Touch_At(Vector3 world, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = Camera.main.WorldToScreenPoint(world), phase = phase } };
	}

	/// <summary>Taps an option of the open Number_Select screen.</summary>
	public static void Choose(int option)
	{
		Step();
		Number_Select select = UnityEngine.Object.FindObjectsOfType<Number_Select>().First();
		select.transform.Find("Canvas/ScrollView/Panel/" + option).GetComponent<Button>().onClick.Invoke();
		Step(2);
	}

	/// <summary>Closes the tutorial tips on screen, one after another, keeping them on.</summary>
	public static void Close_Tips()
	{
		for (int i = 0; i < 50 && UnityEngine.Object.FindObjectsOfType<Tutorial_Manager>().Length > 0; i++)
		{
			// A tip starts the frame after the manager makes it, and the next comes after it is gone.
			Step(3);
			foreach (Tutorial_Box box in UnityEngine.Object.FindObjectsOfType<Tutorial_Box>()) box.Delete_Box();
		}
	}

	// ---- building blocks ----

	public static GameObject Make(string name, GameObject parent = null, Vector3 position = default(Vector3))
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

	static GameObject Text_Object(string name, GameObject parent) { var g = Make(name, parent); Add<Text>(g); return g; }

	static GameObject Button_Object(string name, GameObject parent) { var g = Make(name, parent); Add<Image>(g); Add<Button>(g); return g; }

	static void Prefab(string path, Func<GameObject> build) { Engine.RegisterPrefab(path, build); }

	static GameObject Main_Camera(Vector3 position, Vector3 angles)
	{
		var camera = Make("Main Camera", null, position);
		camera.tag = "MainCamera";
		camera.transform.eulerAngles = angles;
		Add<Camera>(camera);
		return camera;
	}

	/// <summary>A trigger zone: its area on the board, taken only at the height of the board's surface.</summary>
	static GameObject Zone<T>(string name, GameObject room, Func<Vector3, bool> area) where T : Component, new()
	{
		var zone = Make(name, room);
		Add<T>(zone);
		float surface = board_height;
		areas[name] = p => Math.Abs(p.y - surface) < 0.3f && area(p);
		return zone;
	}

	static float board_height;

	/// <summary>The older host and join menu of the last menu scene built; hidden until shown.</summary>
	public static GameObject older_network_menu;

	/// <summary>The table, on the layer the touch rays hit, and the room's floor below it, where a puck that leaves the table lands.</summary>
	static GameObject Board(GameObject room, Vector3 centre, Vector3 size)
	{
		board_height = centre.y + size.y / 2f;
		var board = Make("Board", room, centre);
		board.transform.localScale = size;
		board.layer = 10;
		Add<BoxCollider>(board);
		var floor = Make("Floor", room, new Vector3(centre.x, -0.05f, centre.z));
		floor.transform.localScale = new Vector3(200f, 0.1f, 200f);
		Add<BoxCollider>(floor);
		return board;
	}

	// ---- scenes ----

	static void Build_Menu()
	{
		var camera = Main_Camera(new Vector3(0f, 2f, 0.9f), new Vector3(30f, 0f, 0f));
		Add<Camera_Controller>(camera);
		Add<Produce_Render>(camera);
		Add<Camera>(Make("Topdown_Camera"));

		var main_menu = Make("Main_Menu");
		Add<Canvas>(main_menu);
		Add<AudioSource>(main_menu).clip = Resources.Load<AudioClip>("Sounds/MenuMusic");
		Add<CanvasGroup>(main_menu);
		Make("Editor", main_menu);
		Button_Object("Achievements", main_menu);
		Button_Object("Leaderboards", main_menu);
		Text_Object("Version_Text", main_menu);
		Add<Image>(Make("PuckSelectRed", main_menu));
		Add<Image>(Make("PuckSelectBlue", main_menu));
		foreach (string menu in new[] { "One_Player", "Two_Player", "Tournament_Mode", "Free_Play" })
		{
			Add<Canvas>(Make(menu)).enabled = false;
		}

		var score_gui = Make("Score_GUI");
		Add<Canvas>(score_gui);
		var panel = Make("Score_GUI_Panel", score_gui);
		foreach (string text in new[] { "Red_Score", "Blue_Score", "Red_Match", "Blue_Match", "Red_Round", "Blue_Round" })
		{
			Text_Object(text, panel);
		}
		Button_Object("SenseButton", score_gui);
		Button_Object("MagnifyButton", score_gui);
		Add<Menu_Button>(Button_Object("MainMenuButton", score_gui));

		var game_over = Make("GameOver");
		Add<Canvas>(game_over);
		Text_Object("VictoryMessage", game_over);
		Add<ResetButton>(Button_Object("ResetButton", game_over));

		var network_icon = Make("Network_Icon");
		Add<Image>(Make("Icon", network_icon));
		Add<Network_Icon>(network_icon);

		var hosts = Make("HostsList");
		Add<Canvas>(hosts);
		Make("HostsPanel", hosts);

		Add<EventSystem>(Make("EventSystem"));
		Add<CrossBoard_Loader>(Make("CrossBoard_Load"));

		var controls = Make("MainMenuControls");
		Add<Canvas>(controls);
		Add<AdMobPlugin>(controls);
		Add<Main_Menu_Controls>(controls);

		// The older host and join menu: a hidden panel, shown by its menu button.
		var multiplayer = older_network_menu = Make("Multiplayer");
		Add<Multiplayer_Host>(multiplayer);
		Add<Multiplayer_Join>(multiplayer);
		multiplayer.SetActive(false);
	}

	static void Build_Victory()
	{
		Add<Produce_Render>(Main_Camera(new Vector3(0f, 2f, -3f), Vector3.zero));
		foreach (string top in new[] { "Top1:pCylinder1", "SadTop1:pCylinder1" })
		{
			var cylinder = Make(top);
			Add<MeshRenderer>(cylinder);
			Add<MeshFilter>(cylinder);
		}
		Text_Object("Victory_Message", null);
		Add<Make_Victory_Confetti>(Make("Victory_Confetti", null, new Vector3(0f, 3f, 0f)));
		Add<Confetti_Bang_Script>(Make("Confetti_Bang", null, new Vector3(0f, 1f, 0f)));
		Add<Victory_Scripts>(Make("Victory"));
	}

	static void Build_Editor()
	{
		Add<Editor_Camera>(Main_Camera(Vector3.zero, Vector3.zero));
		Text_Object("Editor_Mode_Message", null);
		UnityEngine.Object.Instantiate(Resources.Load("Rooms/CrossboardRoom")).name = "CrossboardRoom";
	}

	// ---- prefabs ----

	static void Register_Rooms()
	{
		// Crossboard: rings round the centre. Rings 1 to 3 don't overlap; 4 and 5 lie inside 3. The
		// zone 0 band and the no-score area lie outside ring 1, each reaching a puck's radius into it.
		Prefab("Rooms/CrossboardRoom", () =>
		{
			var room = Make("CrossboardRoom");
			Board(room, new Vector3(38.9f, 0.8f, 2.4f), new Vector3(20f, 0.1f, 20f));
			Func<Vector3, float> d = p => Vector3.Distance(new Vector3(p.x, cross_centre.y, p.z), cross_centre);
			Zone<Cross_Score_1>("CrossZone1", room, p => d(p) >= 1.9f && d(p) < 2.6f);
			Zone<Cross_Score_2>("CrossZone2", room, p => d(p) >= 1.3f && d(p) < 1.9f);
			Zone<Cross_Score_3>("CrossZone3", room, p => d(p) < 1.3f);
			Zone<Cross_Score_4>("CrossZone4", room, p => d(p) < 0.8f);
			Zone<Cross_Score_5>("CrossZone5", room, p => d(p) < 0.4f);
			Zone<Cross_Score_0>("CrossZone0", room, p => d(p) >= 2.45f && d(p) < 2.9f);
			Zone<No_Score_Zone>("CrossNoScore", room, p => d(p) >= 2.45f);
			return room;
		});

		// Shuffleboard: bands across the far end of the run, the hanger at the very edge; the zone 0
		// band and the no-score area short of zone 1, each reaching a puck's radius into it.
		Prefab("Rooms/ShuffleboardRoom", () =>
		{
			var room = Make("ShuffleboardRoom");
			Board(room, new Vector3(39f, 0.8f, 0f), new Vector3(2f, 0.1f, 16f));
			Zone<Zone1_Script>("ShuffleZone1", room, p => p.z >= 3f && p.z < 4.5f);
			Zone<Zone2_Script>("ShuffleZone2", room, p => p.z >= 4.5f && p.z < 6f);
			Zone<Zone3_Script>("ShuffleZone3", room, p => p.z >= 6f && p.z <= 7.4f);
			Zone<Cross_Score_4>("ShuffleHanger", room, p => p.z >= 7f && p.z <= 7.4f);
			Zone<Cross_Score_5>("ShuffleSuperHanger", room, p => p.z >= 7.25f && p.z <= 7.4f);
			Zone<Cross_Score_0>("ShuffleZone0", room, p => p.z >= 2.5f && p.z < 3.15f);
			Zone<No_Score_Zone>("ShuffleNoScore", room, p => p.z < 3.15f);
			return room;
		});

		// Angleboard: a buffer half way up the run turns the puck towards -x, into bands along x.
		Prefab("Rooms/AngleBoardRoom", () =>
		{
			var room = Make("AngleBoardRoom");
			Board(room, new Vector3(36f, 0.8f, 0f), new Vector3(12f, 0.1f, 16f));
			Zone<Buffer_Booster>("AngleBuffer", room, p => p.z >= 0f && p.z < 1f && p.x > 37.5f);
			Zone<Zone1_Script>("AngleZone1", room, p => p.z >= 0f && p.x >= 34f && p.x < 36.786f);
			Zone<Zone2_Script>("AngleZone2", room, p => p.z >= 0f && p.x >= 32f && p.x < 34f);
			Zone<Zone3_Script>("AngleZone3", room, p => p.z >= 0f && p.x < 32f);
			return room;
		});

		// Bounceboard: a wall at the far end sends the puck back onto twelve landing zones.
		Prefab("Rooms/BounceRoom", () =>
		{
			var room = Make("BounceRoom");
			Board(room, new Vector3(39f, 0.8f, 3f), new Vector3(2f, 0.1f, 20f));
			Zone<Bounce_NormalBuffer>("BounceWall", room, p => p.z >= 12f);
			for (int zone = 1; zone <= 12; zone++)
			{
				float from = zone - 1;
				Zone<Bounce_Landing_Zones>("BounceZone" + zone, room, p => p.z >= from && p.z < from + 1f);
			}
			return room;
		});

		// Sjoelen: four gates side by side across the far end of the board.
		Prefab("Rooms/DutchBoardRoom", () =>
		{
			var room = Make("DutchBoardRoom");
			Board(room, new Vector3(68f, 16.26f, -60f), new Vector3(60f, 0.1f, 120f));
			Func<Vector3, bool> row = p => p.z >= -45f && p.z < -30f;
			Zone<Dutch_Score_Zone>("Zone1", room, p => row(p) && p.x < 57f);
			Zone<Dutch_Score_Zone>("Zone2", room, p => row(p) && p.x >= 57f && p.x < 68f);
			Zone<Dutch_Score_Zone>("Zone3", room, p => row(p) && p.x >= 68f && p.x < 79f);
			Zone<Dutch_Score_Zone>("Zone4", room, p => row(p) && p.x >= 79f);
			Zone<Dutch_Score_Zone>("NoScoreZone", room, p => p.z >= -30f);
			return room;
		});

		Prefab("Stack", () => Make("Stack"));
	}

	static GameObject Puck(string name, float mass, float drag)
	{
		var puck = Make(name);
		puck.transform.localScale = new Vector3(0.3f, 0.05f, 0.3f);
		var body = Add<Rigidbody>(puck);
		body.mass = mass;
		body.drag = drag;
		Add<MeshCollider>(puck);
		Add<MeshRenderer>(Make("Top1", puck));
		return puck;
	}

	static void Register_Pucks()
	{
		foreach (string name in new[] { "CrossRedPuck", "CrossBluePuck" })
		{
			Prefab(name, () =>
			{
				var puck = Puck(name, 1f, 0.75f);
				Add<Cross_Slider_Controller>(puck);
				Add<Puck_Sound>(puck);
				Add<Slide_Sound>(puck);
				return puck;
			});
		}
		foreach (string name in new[] { "RedPuck", "BluePuck" })
		{
			Prefab(name, () => { var puck = Puck(name, 1f, 3f); Add<Slider_Controller>(puck); return puck; });
		}
		// The menu's falling models: a body and a top, no collider.
		foreach (string name in new[] { "RedModel", "BlueModel" })
		{
			Prefab(name, () => { var model = Make(name); Add<Rigidbody>(model); Add<MeshRenderer>(Make("Top1", model)); return model; });
		}
		Prefab("DutchPuck", () =>
		{
			var puck = Make("DutchPuck");
			var body = Add<Rigidbody>(puck);
			body.mass = 5f;
			body.drag = 1f;
			Add<DutchPuck_Controller>(puck);
			var collider = Make("DutchPuck_Collider", puck);
			collider.transform.localScale = new Vector3(2.1724f, 0.5f, 2.1724f);
			Add<MeshCollider>(collider);
			return puck;
		});
		Prefab("EditorPuck", () =>
		{
			var puck = Make("EditorPuck");
			puck.transform.localScale = new Vector3(0.3f, 0.05f, 0.3f);
			Add<BoxCollider>(puck);
			Add<Editor_Puck_Actions>(puck);
			return puck;
		});
		Prefab("Boards/Tops/Top", () =>
		{
			var top = Make("Top");
			Add<MeshRenderer>(Make("Top1:pCylinder1", top));
			return top;
		});
		foreach (string name in new[] { "Flake", "Victory_Confetti_Flake" })
		{
			Prefab(name, () => { var flake = Make(name); Add<Rigidbody>(flake); Add<Destruction_Timer>(flake).set_time = 3f; return flake; });
		}
	}

	static void Register_Gui()
	{
		Prefab("Menu_Background", () => { var back = Make("Menu_Background"); Make("greybackdrop", back); Add<Raining_Pucks>(back); return back; });
		Prefab("Tutorial/Tutorial Manager", () => { var manager = Make("Tutorial Manager"); Add<Tutorial_Manager>(manager); return manager; });
		Prefab("Tutorial/Tip_Box", () =>
		{
			var tip = Make("Tip_Box");
			Add<Canvas>(tip);
			Add<CanvasGroup>(Make("Tutorial_Group", tip));
			Text_Object("Tutorial_message_area", tip);
			Add<Toggle>(Make("Tutorial_toggle", tip));
			Make("Tutorial_Arrow", tip);
			Add<Tutorial_Box>(Make("Tutorial_Box", tip));
			return tip;
		});
		Prefab("GUI/Number_Selection", () =>
		{
			var select = Make("Number_Selection");
			var canvas = Make("Canvas", select);
			Add<Canvas>(canvas);
			Text_Object("Box_Title", canvas);
			Add<Image>(Make("Panel", Make("ScrollView", canvas)));
			Add<Scrollbar>(Make("Scrollbar", canvas));
			Button_Object("BackButton", canvas);
			Add<Number_Select>(select);
			return select;
		});
		Prefab("GUI/Sensitivity_Control", () =>
		{
			var menu = Make("Sensitivity_Control");
			foreach (string board in new[] { "Shuffle", "Angle", "Cross", "Dutch" })
			{
				var slider = Add<Slider>(Make(board + "Slider", menu));
				slider.minValue = 1f;
				Text_Object(board + "Value", menu);
			}
			Add<SensitivityMenu>(menu);
			return menu;
		});
		Prefab("OptionsMenu", () =>
		{
			var options = Make("OptionsMenu");
			Add<Canvas>(options);
			foreach (string button in new[] { "On1", "Off1", "On2", "Off2", "On3", "Off3", "On5", "Off5" })
			{
				Button_Object(button, options);
			}
			Add<GameOptions>(options);
			return options;
		});
		Prefab("PuckSelection", () =>
		{
			var selection = Make("PuckSelection");
			Make("PuckSelection", selection);
			Button_Object("Puck_Selection_Quit", selection);
			Add<Puck_Selection>(selection);
			return selection;
		});
		Prefab("Display_Readable", () =>
		{
			var reader = Make("Display_Readable");
			Button_Object("Readable_Close_Button", reader);
			Add<Scrollbar>(Make("TextScrollbar", reader));
			Text_Object("Box_Text", Make("Text_Panel", reader));
			Add<Text_Window_Controller>(reader);
			return reader;
		});
		Prefab("Challenge_Select", () =>
		{
			var screen = Make("Challenge_Select");
			Add<Canvas>(screen);
			Make("ChallengeSheet", screen);
			Button_Object("Play_Button", screen);
			Text_Object("Challenge_Title", screen);
			Text_Object("Challenge_Description", screen);
			Text_Object("Challenge_Type", screen);
			Add<Challenge_Selection>(screen);
			return screen;
		});
		Prefab("General_Dialog", () =>
		{
			var dialog = Make("General_Dialog");
			Text_Object("Dialog_Text", dialog);
			Text_Object("Button_Text", dialog);
			Add<General_Dialog>(dialog);
			return dialog;
		});
		Prefab("General_YesNo_Dialog", () =>
		{
			var dialog = Make("General_YesNo_Dialog");
			Text_Object("Dialog_Text", dialog);
			Text_Object("Button1_Text", dialog);
			Text_Object("Button2_Text", dialog);
			Add<General_YesNo_Dialog>(dialog);
			return dialog;
		});
		Prefab("GUI/Exclaim", () =>
		{
			var exclaim = Make("Exclaim");
			var generator = Make("Exclaim_Text", exclaim);
			Add<Canvas>(Make("Canvas", generator));
			Add<Exclaim_Generator>(generator);
			return exclaim;
		});
		Prefab("GUI/Exclaim_Back", () => { var back = Make("Exclaim_Back"); Add<Canvas>(back); Add<Exclaim_Back_Script>(back); return back; });
		Prefab("GUI/Produce_Comment", () => { var comment = Make("Produce_Comment"); Add<Add_Commentary>(comment); return comment; });
		Prefab("Play_My_Sound", () => { var sound = Make("Play_My_Sound"); Add<Play_My_Sound>(sound); return sound; });
		Prefab("Camera_Arrows", () =>
		{
			var arrows = Make("Camera_Arrows");
			Add<Canvas>(arrows);
			Button_Object("LeftButton", arrows);
			Button_Object("RightButton", arrows);
			Add<Cross_Arrow_Buttons>(arrows);
			return arrows;
		});
		Prefab("RetryButton", () => { var retry = Make("RetryButton"); Button_Object("Retry", retry); return retry; });
		Prefab("HostsList", () => { var hosts = Make("HostsList"); Add<Canvas>(hosts); return hosts; });
		Prefab("Searching", () => { var searching = Make("Searching"); Add<Canvas>(searching); return searching; });
		Prefab("Wait_Screen", () => { var wait = Make("Wait_Screen"); Add<Canvas>(wait); return wait; });
	}

	static void Register_Games()
	{
		// The crossboard is the controller's own board; the loaders clear it for the others.
		Prefab("Crossgame", () => { var game = Make("Crossgame"); Add<Cross_Game_Controls>(game).crossboard = true; return game; });
		Prefab("Dutchgame", () => { var game = Make("Dutchgame"); Add<Dutchboard_Game_Controls>(game); return game; });
		Prefab("Network_Sync", () => { var sync = Make("Network_Sync"); Add<Network_Sync_Control>(sync); return sync; });

		// The older shuffle game brings its own table at the origin, with zones up the far end.
		foreach (string name in new[] { "Game_Controls", "Network_Game_Controls" })
		{
			Prefab(name, () =>
			{
				var game = Make(name);
				Board(game, new Vector3(0f, 1.58f, 2f), new Vector3(1f, 0.1f, 8f));
				Zone<Zone1_Script>("TableZone1", game, p => p.z >= 3f && p.z < 4f);
				Zone<Zone2_Script>("TableZone2", game, p => p.z >= 4f && p.z < 5f);
				Zone<Zone3_Script>("TableZone3", game, p => p.z >= 5f && p.z < 6f);
				if (name == "Game_Controls") Add<Game_Controller>(game); else Add<Network_Game_Controls>(game);
				return game;
			});
		}
	}
}
