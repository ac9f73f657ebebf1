/*
 * Builds each game mode from the menus. Every public loader hides the canvas that launched it and
 * spawns a room prefab plus the shared Crossgame or Dutchgame controller prefab from Resources. It
 * then sets mode flags on that controller and asks the menu controller to clear its menus. The
 * controller object is renamed right after spawning so other scripts can find it by name in their
 * own Start. This Start must run before any loader is called, because it caches the menu
 * controller that every loader uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrossBoard_Loader : MonoBehaviour {

	/// <summary>
	/// Cached once in Start from the object named MainMenuControls. Each loader ends by calling
	/// Clear_Menus on it, and Load_Challenge also calls Clear_Challenge first.
	/// </summary>
	private Main_Menu_Controls menus;

	private GameObject cross_room;
	/// <summary>
	/// Holds the most recent manager spawned by Display_Tutorial; each call overwrites it.
	/// </summary>
	private GameObject tutorial_handler;

	void Start(){
		menus = GameObject.Find("MainMenuControls").GetComponent<Main_Menu_Controls>();
	}

	/// <summary>
	/// Two-player cross board. This loader sets no flags on the controller, so the prefab's own
	/// field values decide the mode.
	/// </summary>
	public void Load_Crossboard(){
		// GameObject.Find returns null when no active object has that name, so GetComponent here
		// throws if the Two_Player canvas is missing or inactive.
		Canvas twoPlayer = GameObject.Find("Two_Player").GetComponent<Canvas>();
		twoPlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		// Cross_Arrow_Buttons looks up this exact name in its Start, which runs after this method
		// returns, so the rename must stay and match.
		crossGame.name = "CrossGame Controls";

		menus.Clear_Menus();

	}

	public void Load_Crossboard_Single_Player(){
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		// Fields are set right after Instantiate. The controller's Awake has already run, so only
		// its Start and later code see these values.
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = true;

		menus.Clear_Menus();
		Display_Tutorial("Crossboard_Single");
	}


	public void Load_Angleboard_Single_Player(){
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/AngleBoardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		// crossboard is cleared here, so the controller ends with only angleboard set among the
		// board flags, whatever the prefab holds.
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;
		crossGame.GetComponent<Cross_Game_Controls>().angleboard = true;

		menus.Clear_Menus();
		Display_Tutorial("Angleboard_Single");
	}



	public void Load_Demolitionboard_Single_Player(){
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().demolition_game = true;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;

		// Both demolition loaders spawn an extra Stack prefab beside the room, and neither spawns
		// a tutorial.
		Instantiate(Resources.Load("Stack"));

		menus.Clear_Menus();
	}

	public void Load_Demolitionboard_Multi_Player(){
		Canvas twoPlayer = GameObject.Find("Two_Player").GetComponent<Canvas>();
		twoPlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = false;
		crossGame.GetComponent<Cross_Game_Controls>().demolition_game = true;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;

		Instantiate(Resources.Load("Stack"));

		menus.Clear_Menus();
	}

	public void Load_Shuffleboard_Single_Player(){
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/ShuffleboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().shuffleboard = true;
		crossGame.GetComponent<Cross_Game_Controls>().demolition_game = false;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;

		menus.Clear_Menus();
		Display_Tutorial("Shuffleboard_Single");
	}

	public void Load_Shuffleboard_MultiPlayer(){

		Canvas twoPlayer = GameObject.Find("Two_Player").GetComponent<Canvas>();
		twoPlayer.enabled = false;

		// The two-player shuffleboard loads the cross board room, while the single-player version
		// loads ShuffleboardRoom.
		Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = false;
		crossGame.GetComponent<Cross_Game_Controls>().shuffleboard = true;
		crossGame.GetComponent<Cross_Game_Controls>().demolition_game = false;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;

		menus.Clear_Menus();
	}

	/// <summary>
	/// Every challenge field arrives as text, and actual_level is the only numeric parameter. The
	/// cross-family controller stores the text unchanged, while the Dutch controller needs the min
	/// score and puck count as integers.
	/// </summary>
	public void Load_Challenge(string challenge_level, string challenge_name, string challenge_desc, string challenge_board, 
							string challenge_layout, string challenge_pucks, string challenge_min_score,
							string challenge_z1, string challenge_z2, string challenge_z3, string challenge_z4, string challenge_z5,
							string challenge_knockouts, int actual_level, string challenge_achievement, string challenge_marker){

		// Both menu clears run before anything is spawned, on the Sjoelen path as well.
		menus.Clear_Menus();
		menus.Clear_Challenge();

		// Board names match exactly and case-sensitively. An unknown name loads no room but still
		// falls through to the Crossgame branch below, because only Sjoelen is routed elsewhere.
		switch(challenge_board){

		case "Shuffle":
			Instantiate(Resources.Load("Rooms/ShuffleboardRoom"));
			break;

		case "Angle":
			Instantiate(Resources.Load("Rooms/AngleBoardRoom"));
			break;

		case "Cross":
			Instantiate(Resources.Load("Rooms/CrossboardRoom"));
			break;

		case "Sjoelen":
			Instantiate(Resources.Load("Rooms/DutchBoardRoom"));
			break;
		}

		if(challenge_board != "Sjoelen"){
			GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
			crossGame.name = "CrossGame Controls";
			Cross_Game_Controls challengeSettings;
			challengeSettings = crossGame.GetComponent<Cross_Game_Controls>();

			challengeSettings.single_player = true;
			// Every non-Sjoelen challenge sets shuffleboard true and crossboard false whatever the
			// board is. The board name itself reaches the controller through challenge_board.
			challengeSettings.shuffleboard = true;
			challengeSettings.demolition_game = false;
			challengeSettings.crossboard = false;
			challengeSettings.challenge_mode = true;
			challengeSettings.challenge_level = challenge_level;
			challengeSettings.challenge_name = challenge_name;
			challengeSettings.challenge_desc = challenge_desc;
			challengeSettings.challenge_board = challenge_board;
			challengeSettings.challenge_layout = challenge_layout;
			challengeSettings.challenge_min_score = challenge_min_score;
			challengeSettings.challenge_pucks = challenge_pucks;
			challengeSettings.challenge_z1 = challenge_z1;
			challengeSettings.challenge_z2 = challenge_z2;
			challengeSettings.challenge_z3 = challenge_z3;
			challengeSettings.challenge_z4 = challenge_z4;
			challengeSettings.challenge_z5 = challenge_z5;
			challengeSettings.challenge_knockouts = challenge_knockouts;
			challengeSettings.challenge_actual_level = actual_level;
			challengeSettings.challenge_achievement = challenge_achievement;
			challengeSettings.challenge_marker = challenge_marker;
		} else {
			GameObject dutchGame = (GameObject)Instantiate(Resources.Load("Dutchgame"));
			dutchGame.name = "DutchGame Controls";
			Dutchboard_Game_Controls challengeSettings;
			challengeSettings = dutchGame.GetComponent<Dutchboard_Game_Controls>();
			challengeSettings.challenge_mode = true;
			// int.Parse throws FormatException for non-integer text such as "12a" and
			// ArgumentNullException for null. The room and the Dutchgame object already exist at
			// that point, with challenge_mode set to true.
			challengeSettings.challenge_score = int.Parse (challenge_min_score);
			challengeSettings.challenge_actual_level = actual_level;
			challengeSettings.challenge_pucks = int.Parse(challenge_pucks);
			challengeSettings.challenge_desc = challenge_desc;

			challengeSettings.challenge_achievement = challenge_achievement;
		}
	}

	public void LoadDutchBoard(){
		// On this path the tutorial is spawned before the menu canvas is hidden, and the Dutchgame
		// prefab is used without any flag changes.
		Display_Tutorial("Dutchboard_Tournament");
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/DutchBoardRoom"));
		GameObject dutchGame = (GameObject)Instantiate(Resources.Load("Dutchgame"));
		dutchGame.name = "DutchGame Controls";
		
		menus.Clear_Menus();
}
	
	public void Load_Shuffleboard_Tournement(){
		Display_Tutorial("Shuffleboard_Tournament");
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/ShuffleboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().shuffleboard = true;
		crossGame.GetComponent<Cross_Game_Controls>().demolition_game = false;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;
		// Tournament loaders add tournment_mode to the usual board flags. The shuffleboard and
		// crossboard versions spawn a tutorial, and the angleboard and bounceboard versions do
		// not.
		crossGame.GetComponent<Cross_Game_Controls>().tournment_mode = true;

		menus.Clear_Menus();
	}

	public void Load_Crossboard_Tournament(){
		Display_Tutorial("Crossboard_Tournament");
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = true;
		crossGame.GetComponent<Cross_Game_Controls>().tournment_mode = true;
		
		menus.Clear_Menus();
	}

	public void Load_Angleboard_Tournament(){
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		Instantiate(Resources.Load("Rooms/AngleBoardRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;
		crossGame.GetComponent<Cross_Game_Controls>().angleboard = true;
		crossGame.GetComponent<Cross_Game_Controls>().tournment_mode = true;
		
		menus.Clear_Menus();
	}

	public void Load_Bounceboard_Tournament(){
		Canvas onePlayer = GameObject.Find("One_Player").GetComponent<Canvas>();
		onePlayer.enabled = false;
		// The bounce board has its own room. shuffleboard, demolition_game and crossboard are
		// cleared before bounceboard is set, so it is the only board flag left true.
		Instantiate(Resources.Load("Rooms/BounceRoom"));
		GameObject crossGame = (GameObject)Instantiate(Resources.Load("Crossgame"));
		crossGame.name = "CrossGame Controls";
		crossGame.GetComponent<Cross_Game_Controls>().single_player = true;
		crossGame.GetComponent<Cross_Game_Controls>().shuffleboard = false;
		crossGame.GetComponent<Cross_Game_Controls>().demolition_game = false;
		crossGame.GetComponent<Cross_Game_Controls>().crossboard = false;
		crossGame.GetComponent<Cross_Game_Controls>().bounceboard = true;
		crossGame.GetComponent<Cross_Game_Controls>().tournment_mode = true;

		menus.Clear_Menus();
	}
	
	/// <summary>
	/// Instantiate runs the new manager's Awake at once, so screen_descriptor is set in time only
	/// for its Start and later callbacks.
	/// </summary>
	private void Display_Tutorial(string tutorial_type){
		tutorial_handler = (GameObject)Instantiate(Resources.Load("Tutorial/Tutorial Manager"));
		tutorial_handler.GetComponent<Tutorial_Manager>().screen_descriptor = tutorial_type;
	}	
}
