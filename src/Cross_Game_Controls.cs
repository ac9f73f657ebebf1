using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;


/// <summary>
/// Public fields are left open so their values can come from outside this class; Start reads the
/// challenge strings and board flags as they stand when it runs.
/// </summary>
public class Cross_Game_Controls : MonoBehaviour {

	/// <summary>
	/// When true, Start parses the challenge strings and loads a layout, and Update hands every
	/// frame to Challenge_Mode_Update_Loop instead of the match loop.
	/// </summary>
	public bool challenge_mode;
	public string challenge_name;
	public string challenge_desc;
	/// <summary>
	/// Compared with "Shuffle", "Angle" and "Cross" in Start; any other value leaves the board
	/// flags as they were. Challenge_Mode_Update_Loop shows the arrow buttons only for "Cross".
	/// </summary>
	public string challenge_board;
	/// <summary>
	/// Name of the TextAsset under Challenges/Layouts that Import_Puck_Layout reads for the preset
	/// puck positions.
	/// </summary>
	public string challenge_layout;
	/// <summary>
	/// When false, Start spawns Network_Sync, and every use of network_sync in this class sits
	/// behind a !single_player test.
	/// </summary>
	public bool single_player;


	/// <summary>
	/// Board variant flags. Methods test them in fixed orders (Calculate_Current_Score checks
	/// bounceboard first, Zoom_Camera checks angle, shuffle, bounce, cross), so if more than one
	/// were set, the first match in each chain decides.
	/// </summary>
	public bool crossboard;
	public bool shuffleboard;
	public bool demolitionboard;
	public bool angleboard;
	public bool bounceboard;

	/// <summary>
	/// Set in Start: true when none of the shuffle, angle or bounce flags is set, false otherwise.
	/// Copied into every spawned puck.
	/// </summary>
	public bool arrow_control;

	/// <summary>
	/// Template topper, instantiated only when the chosen skin is not the default "red"; Load_Skin
	/// clones it onto each red puck under the same condition, so it is never read while null.
	/// </summary>
	private GameObject loaded_top;
	private MeshRenderer top_renderer;
	/// <summary>
	/// Same as loaded_top for the opponent, created only when puck_skin_opp is not "blue".
	/// </summary>
	private GameObject loaded_top_opp;
	private MeshRenderer top_renderer_opp;

	private Button zoom_control;
	/// <summary>
	/// Toggled by Zoom_Camera. While true, Update skips all game and challenge logic, which pauses
	/// turn handling.
	/// </summary>
	private bool zoomed;
	private GameObject score_panel;

	public bool tournment_mode;

	public bool demolition_game;

	/// <summary>
	/// Stays true until Init_Game has run, and gates the setup dialogs and the settings exchange.
	/// </summary>
	private bool new_game = true;

	/// <summary>
	/// Assigned here only for the cross board, both in Start and when a joining player receives the
	/// game type.
	/// </summary>
	public Vector3 target_centre;
	/// <summary>
	/// Top-down camera transform that Camera_Left and Camera_Right rotate to match the throw
	/// position.
	/// </summary>
	private Transform above_camera;
	
	private GameObject load_slider;
	
	public Cross_Arrow_Buttons arrows_control;
	public bool arrow_movement;
	/// <summary>
	/// Camera_Left and Camera_Right ignore presses until arrow_cooldown drops below zero; each
	/// accepted press sets it back to 0.5 seconds and Update counts it down, so at most two moves a
	/// second are taken.
	/// </summary>
	private float arrow_cooldown_time = 0.5f;
	private float arrow_cooldown;


	/// <summary>
	/// Throw position 0 to 3, wrapping in both directions; each value maps to one yaw of the
	/// top-down camera and is passed to the active puck as current_location.
	/// </summary>
	private int throw_position;

	/// <summary>
	/// Countdown used while the opponent is not ready; on reaching zero a status request goes out
	/// and it restarts at one second.
	/// </summary>
	private float network_timer = 1.0f;

	string debug_message = string.Empty;

	/// <summary>
	/// Only ever assigned 1 in this class, so in single player the arrow buttons are shown whenever
	/// arrow_control is set.
	/// </summary>
	private int player_currently_playing_shot = 1;
	
	private GameObject main_camera;
	private Camera_Controller shuff_cam_control;
	private Cross_Camera_Control camera_control;
	
	/// <summary>
	/// Latched true the first time Establish_Connection succeeds; Update keeps calling it every
	/// frame until then.
	/// </summary>
	private bool network_connection;
	private bool network_loader_screen;

	private GameObject host_list;

	private Network_Sync_Control network_sync;

	private bool game_over;
	/// <summary>
	/// Match totals. At each round end only the player with the higher round score adds it; a tied
	/// round adds nothing.
	/// </summary>
	private int red_match_score;
	private int blue_match_score;
	
	private float score_update_timer;

	/// <summary>
	/// Round scores, recomputed from zero by Calculate_Current_Score each time it runs.
	/// </summary>
	public int red_score;
	public int blue_score;

	private bool round_finished;

	private Text red_text;
	private Text blue_text;
	private Text red_roundtext;
	private Text blue_roundtext;
	private Text red_matchtext;
	private Text blue_matchtext;

	/// <summary>
	/// Multiplied by sliders_per_game to give the pucks per round and the size of the match arrays.
	/// </summary>
	public int players = 2;
	/// <summary>
	/// -1 means not chosen yet; Update calls Init_Game only once this, points_per_game and
	/// opponent_level all differ from -1.
	/// </summary>
	public int sliders_per_game = -1;
	public int points_per_game = -1;

	private int slider_left = 8;

	/// <summary>
	/// Total pucks in one round: sliders_per_game * players in a match, the parsed challenge_pucks
	/// in a challenge. The match round ends when count_index reaches it.
	/// </summary>
	public int round_slider_count;
	/// <summary>
	/// Index of the newest puck in sliders_in_play, -1 before the first. It is incremented before
	/// each spawn, so scoring loops running to x &lt; count_index cover only the pucks already
	/// thrown.
	/// </summary>
	public int count_index = -1;

	/// <summary>
	/// Per-puck distance copied from the puck's current_distance, or 9999 when the puck scores
	/// nothing. sort_distance holds the same values sorted ascending, and scoring walks it closest
	/// first, mapping each value back to a puck through distance.
	/// </summary>
	public float[] distance;
	public float[] sort_distance;

	/// <summary>
	/// location_of_puck is serialised by FixedUpdate when this side transmits;
	/// remote_location_of_puck is filled from the opponent's parsed messages. Both are reset to
	/// zero between rounds.
	/// </summary>
	public Vector3[] location_of_puck;
	public Vector3[] remote_location_of_puck;

	/// <summary>
	/// Owner of each spawned puck by index: 1 for red, 2 for blue, -1 for an empty slot.
	/// </summary>
	public int[] player_puck;
	public Cross_Slider_Controller[] sliders_in_play;
	/// <summary>
	/// Flipped between 1 and 2 just before each spawn. It starts at 1 and is not reset between
	/// rounds, so in single player the first puck of every round is blue, because each round has an
	/// even count (2, 1, 2, 1 with two pucks each).
	/// </summary>
	public int current_player;
	/// <summary>
	/// Setting this to true requests the next puck; the turn logic clears it as soon as it spawns
	/// one.
	/// </summary>
	public bool next_slider = true;

	private Main_Menu_Controls main_menu;


	private GameObject camera_arrows;
	/// <summary>
	/// When set, Update handles the turn handover once (network control transfer or arrow
	/// visibility) and clears it.
	/// </summary>
	public bool new_throw;
	
	/// <summary>
	/// Set when the waiting overlay is created; wait_screen_object is destroyed once the opponent
	/// reports ready.
	/// </summary>
	private bool wait_screen;
	
	private GameObject wait_screen_object;

	private Button sensitivity_control;
	public GameObject sense_menu;

	private Button main_menu_button;
	private Button reset_game_button;
	private GameObject retryButton;

	/// <summary>
	/// -1 until an opponent is picked; the joining side of a network game sets 0 because it has no
	/// computer opponent.
	/// </summary>
	private int opponent_level = -1;

	// UI Things
	private bool select_pucks;
	/// <summary>
	/// Together with select_pucks these mark how far the three setup dialogs have got: pucks, then
	/// points, then opponent. number_selection is the open dialog's component, and its return_value
	/// is "NONE" or empty until a choice is made.
	/// </summary>
	private bool select_score;
	private bool select_opponent;
	private GameObject puck_number_select;
	private Number_Select number_selection;



	/// <summary>
	/// Text buffer of puck positions, built here when transmitting and copied from network_sync
	/// when receiving.
	/// </summary>
	public string network_locations = string.Empty;

	/// <summary>
	/// True while this side owns the throw in a network game; FixedUpdate then sends positions
	/// instead of parsing them.
	/// </summary>
	public bool transmitting;

	// Challenge stuff
	
	public string challenge_level = "NONE";
	/// <summary>
	/// "NULL" means there is no achievement to report when the challenge is passed.
	/// </summary>
	public string challenge_achievement = "NULL";
	/// <summary>
	/// When "*", puck scoring gives 1 point for any scoring zone, and Check_Challenge_Condition
	/// counts scoring pucks instead of checking per-zone targets.
	/// </summary>
	public string challenge_marker = "NULL";
	/// <summary>
	/// Number of preset pucks Import_Puck_Layout loaded; player pucks are stored after them in
	/// sliders_in_play.
	/// </summary>
	private int challenge_puck_counter = 0;
	/// <summary>
	/// Index of the character Unlock_New_Challenges overwrites in the saved "Challenges" string.
	/// </summary>
	public int challenge_actual_level = -1;
	/// <summary>
	/// Parsed from the challenge strings in Start; a min score of -1 turns the score target off.
	/// </summary>
	public int challenge_pucks_number;
	private int challenge_min_score_number;
	
	public string challenge_min_score;
	public string challenge_pucks;
	
	/// <summary>
	/// Per-zone counts of player pucks the challenge needs, parsed on every check; "-1" turns a
	/// zone's condition off.
	/// </summary>
	public string challenge_z1;
	public string challenge_z2;
	public string challenge_z3;
	public string challenge_z4;
	public string challenge_z5;
	public string challenge_knockouts;
	/// <summary>
	/// Parsed knockout target; -1 means none, and then the knockout count is not shown.
	/// </summary>
	private int challenge_knockout_number = -1;
	
	/// <summary>
	/// True while a pass or fail dialog is open and waiting for an answer in
	/// Challenge_Mode_Update_Loop.
	/// </summary>
	private bool end_game_dialog;
	private General_YesNo_Dialog yesno_dialog;
	
	/// <summary>
	/// Player pucks requested so far in a challenge, starting at -1 and incremented before each
	/// request, so it is 0 for the first puck.
	/// </summary>
	public int player_puck_counter = -1;
	
	
	
	private GameObject display_challenge_box;
	/// <summary>
	/// Shows the challenge description on the first challenge frame only; Reset_Challenge clears it
	/// so a retry does not show it again.
	/// </summary>
	private bool display_challenge_information = true;
	
	/// <summary>
	/// Latched true by Check_Challenge_Condition once a target is met, and cleared only by
	/// Reset_Challenge.
	/// </summary>
	public bool z1_check;
	public bool z2_check;
	public bool z3_check;
	public bool z4_check;
	public bool z5_check;
	public bool knockout_check;

	/// <summary>
	/// Remembers whether the arrow buttons were visible before the cross board zoomed in, so that
	/// unzooming can restore them.
	/// </summary>
	private bool previously_arrows;


	// Use this for initialization
	void Start () {	
		
		// Board decoration. Topper top replaced with the correct one
		if (ApplicationModel.puck_skin != "red"){
			// Topper template used for the skinned red pucks; Load_Top needs top_renderer, so the
			// renderer is fetched first.
			loaded_top = (GameObject)Instantiate(Resources.Load("Boards/Tops/Top"));
			top_renderer = loaded_top.GetComponentInChildren<MeshRenderer>();
			
			Load_Top();
		}
		if (ApplicationModel.puck_skin_opp != "blue"){
			loaded_top_opp = (GameObject)Instantiate(Resources.Load("Boards/Tops/Top"));
			top_renderer_opp = loaded_top_opp.GetComponentInChildren<MeshRenderer>();
			
			Load_Top_Opp();
		}
		
		// UI objects are looked up by name, so each named object must exist in the scene for Start
		// to finish.
		sensitivity_control = GameObject.Find("SenseButton").GetComponent<Button>();
		sensitivity_control.onClick.AddListener(() => { Sensitivity_Menu(); });
		
		zoom_control = GameObject.Find("MagnifyButton").GetComponent<Button>();
		zoom_control.onClick.AddListener(() => { Zoom_Camera(); });

		main_menu_button = GameObject.Find("MainMenuButton").GetComponent<Button>();
		
		score_panel = GameObject.Find("Score_GUI_Panel");

		// Challenge setup runs before cameras and UI are set up; int.Parse throws if any of the
		// three challenge strings is not a whole number.
		if (challenge_mode){
			
			retryButton = (GameObject)Instantiate(Resources.Load("RetryButton"));
			retryButton.GetComponentInChildren<Button>().onClick.AddListener(() => { Reset_Challenge(); });
			
			challenge_pucks_number = int.Parse(challenge_pucks);
			challenge_min_score_number = int.Parse(challenge_min_score);	
			challenge_knockout_number = int.Parse(challenge_knockouts);
			
			// The challenge board overrides the inspector flags for these three names; demolition
			// and bounce flags are left as they were.
			switch(challenge_board){
				
				case "Shuffle":
					shuffleboard = true;
					crossboard = false;
					angleboard = false;
					bounceboard = false;
					break;
					
				case "Angle":
					shuffleboard = false;
					crossboard = false;
					angleboard = true;
					bounceboard = false;
					break;
					
				case "Cross":
					shuffleboard = false;
					crossboard = true;
					angleboard = false;
					bounceboard = false;
					break;
			}
			
			
			// Init_Challenge must come first, because it sizes the arrays that Import_Puck_Layout,
			// called from Load_Challenge, fills.
			Init_Challenge();
			Load_Challenge();
		}
		
		ApplicationModel.wait_for_screen_message = false;
		above_camera = GameObject.Find("Topdown_Camera").transform;
		
		if (crossboard){
			target_centre = new Vector3(38.974f,0.81665f,2.7361f);
		}
		
		camera_arrows = (GameObject)Instantiate(Resources.Load("Camera_Arrows"));
		camera_arrows.name = "Camera_Arrows";

		arrows_control = camera_arrows.GetComponent<Cross_Arrow_Buttons>();
		// Tells the arrow buttons which game is using them.
		arrows_control.game_type = 1;

		// Arrow buttons exist for the cross board only; the other boards hide them and pass
		// arrow_control false into each puck.
		if (shuffleboard || angleboard || bounceboard){
			arrow_control = false;
			arrows_control.display_buttons = false;
		}else{
			arrow_control = true;
			arrows_control.display_buttons = true;
		}
		

		if (!single_player){
			// Network sync object is created only for networked play; it is then told this player
			// is ready at the end of Start.
			GameObject loaded_net_sync = (GameObject)Instantiate(Resources.Load("Network_Sync"));
			loaded_net_sync.name = "Network_Sync";
			network_sync = loaded_net_sync.GetComponent<Network_Sync_Control>();	
		}
		
		main_camera = GameObject.Find("Main Camera");
		// A Cross_Camera_Control is added at runtime and the existing Camera_Controller disabled,
		// so only the new component drives the main camera.
		camera_control = main_camera.AddComponent<Cross_Camera_Control>();
		
		shuff_cam_control = main_camera.GetComponent<Camera_Controller>();
		shuff_cam_control.enabled = false;
		
		if (shuffleboard || bounceboard){
			main_camera.transform.position = new Vector3(39.0f,2.0f,-7.0f);
		}
		
		if (crossboard){
			main_camera.transform.position = new Vector3(38.97f,2.0f,-7.0f);
			
			// These top-down camera settings match the unzoomed branch of Zoom_Camera for the
			// cross board.
			GameObject loaded_camera = GameObject.Find("Topdown_Camera");
			Camera cam = loaded_camera.GetComponent<Camera>();
			
			cam.fieldOfView = 60.0f;
			cam.farClipPlane = 12.2f;
			
			loaded_camera.transform.localPosition = new Vector3(29.7f,112.67f,65.5f);
		}
		
		if (angleboard){
			main_camera.transform.position = new Vector3(38.94f,4.0f,-8.5f);
		}
		
		
		main_menu = GameObject.Find("MainMenuControls").GetComponent<Main_Menu_Controls>();
		red_text = GameObject.Find("Red_Score").GetComponent<Text>();
		blue_text = GameObject.Find("Blue_Score").GetComponent<Text>();
		red_matchtext = GameObject.Find("Red_Match").GetComponent<Text>();
		blue_matchtext = GameObject.Find("Blue_Match").GetComponent<Text>();
		red_roundtext = GameObject.Find("Red_Round").GetComponent<Text>();
		blue_roundtext = GameObject.Find("Blue_Round").GetComponent<Text>();
		
		// Score texts are enabled but emptied; Update fills them once the game has started.
		red_text.enabled = true;
		blue_text.enabled = true;
		red_matchtext.enabled = true;
		blue_matchtext.enabled = true;
		red_roundtext.enabled = true;
		blue_roundtext.enabled = true;
		

		red_text.text = string.Empty;
		blue_text.text = string.Empty;
		red_matchtext.text = string.Empty;
		blue_matchtext.text = string.Empty;
		red_roundtext.text = string.Empty;
		blue_roundtext.text = string.Empty;

		// The first frame after setup spawns the first puck, since next_slider is already true.
		next_slider = true;
		current_player = 1;
		score_update_timer = 0.5f;
		round_finished = false;
		player_currently_playing_shot = 1; 

		if (!single_player) network_sync.Player_Ready();

		arrow_movement = false;
		// The cooldown starts full, so arrow presses in the first half second are ignored.
		arrow_cooldown = arrow_cooldown_time;
		
		Canvas scoreboard_interface = GameObject.Find("Score_GUI").GetComponentInChildren<Canvas>();
		scoreboard_interface.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {	
		
		// Nothing in the game advances while a tutorial is showing.
		if (!ApplicationModel.showing_tutorial){
			// Button visibility is refreshed every frame, even while zoomed.
			Set_Button_Conditions();
		
			if (!zoomed){
				if (challenge_mode){
					Challenge_Mode_Update_Loop();
				}else{
				
				// Zoom stays disabled during setup and waiting; it is re-enabled each frame the
				// round is in progress.
				zoom_control.interactable = false;
				
				// Network play keeps trying to connect every frame until the connection is
				// latched.
				if (!single_player && !network_connection && !challenge_mode && !tournment_mode){
					network_connection = network_sync.Establish_Connection("Crossboard");
				}
				
				if (!challenge_mode){
					// Singleplayer/Network game controls
					if ((!single_player && new_game && network_connection && ApplicationModel.hosting_network_game) || (single_player && new_game)) {
						
						
						// The first dialog opens once, when nothing has been chosen and no dialog
						// is open.
						if (!select_pucks && !select_score && puck_number_select == null && !tournment_mode){
							
							select_pucks = true;
							Open_Pucks_Per_Game_Screen();
						}
						
						// Tournament mode fixes 5 pucks and 15 points, skipping the first two
						// dialogs; with no dialog open the opponent screen still opens next.
						if (tournment_mode){
							select_pucks = true;
							select_score = true;

							sliders_per_game = 5;
							points_per_game = 15;
						}
						
						// Once a puck count is chosen it is parsed, and the dialog is destroyed
						// and cleared so that the next step sees it closed.
						if (!tournment_mode && select_pucks && !select_score && !select_opponent && number_selection.return_value != "NONE" && number_selection.return_value != string.Empty){
							sliders_per_game = int.Parse(number_selection.return_value);	
							Destroy(puck_number_select);
							puck_number_select = null;
						}
						
						// After the puck dialog closes, the same prefab is reused for the points
						// dialog.
						if (!tournment_mode && select_pucks && !select_score && puck_number_select == null){
							select_score = true;
							Open_Points_Per_Game_Screen();
						}
						
						// The field is not nulled here, but a destroyed Unity object compares
						// equal to null afterwards, which lets the opponent step open the next
						// dialog.
						if (!tournment_mode && select_pucks && select_score && !select_opponent && number_selection.return_value != "NONE" && number_selection.return_value != string.Empty){
							points_per_game = int.Parse(number_selection.return_value);
							Destroy(puck_number_select);
						}
						
						// Select opponent
						if (!select_opponent && select_pucks && select_score && puck_number_select == null){
							select_opponent = true;
							Opponent_Screen();
						}
						
						// The chosen index is turned into a difficulty level through
						// Get_Opponent_Level.
						if (select_opponent && select_pucks && select_score && number_selection.return_value != "NONE" && number_selection.return_value != string.Empty){
							opponent_level = Get_Opponent_Level(number_selection.return_number);
							Destroy(puck_number_select);
						}
						
						
						// The host keeps sending the chosen settings every frame while setup is
						// running.
						if (!single_player && ApplicationModel.hosting_network_game){
							network_sync.Send_Game_Type(sliders_per_game, points_per_game, shuffleboard, crossboard, angleboard);
						}
					}
					
					// Remote player 
					if (!single_player && new_game && network_connection && !ApplicationModel.hosting_network_game){
						Debug.Log("Remote");
						if (network_sync.set_game_type){
							network_sync.set_game_type = false;
							
							sliders_per_game = network_sync.set_pucks_per_round;
							points_per_game = network_sync.set_score_per_game;
							shuffleboard = network_sync.set_shuffle_game;
							crossboard = network_sync.set_cross_game;
							angleboard = network_sync.set_angle_game;
							if (crossboard){
								target_centre = new Vector3(38.974f,0.81665f,2.7361f);
							}
							// No computer opponent to choose on the joining side
							opponent_level = 0;
							
						}
					}
					
					// The match starts once settings and opponent are all known; clearing new_game
					// stops every setup step above.
					if (sliders_per_game != -1 && points_per_game != -1 && opponent_level != -1  && new_game && !challenge_mode){
						Init_Game();
						new_game = false;
					}
					
					if (!new_game){
						
						// Moving camera around
						arrow_cooldown = arrow_cooldown - Time.deltaTime;
						
						if (arrow_cooldown < 0f){
							arrow_movement = false;
						}
						
						// New turn controls
						if(!single_player && network_sync.new_throw){
							network_sync.new_throw = false;
							new_throw = true;
						}
						
						if (new_throw){

							if (!single_player){
								// This is the control hoop for the network turn based game mode
								if (network_sync.accept_control) {
									network_sync.accept_control = false;
									sliders_in_play[count_index].active_counter = false;
									next_slider = true;
								}	
							}else{
								// Turn arrows back on when in control
								if (player_currently_playing_shot == 1 && arrow_control){
									arrows_control.display_buttons = true;
								}else{
									arrows_control.display_buttons = false;
								}
							}
							
							new_throw = false;
						}
						
						// Handles all game events
						if (!game_over){
							
							// While the round is still running, each frame checks readiness and
							// may spawn the next puck.
							if (!round_finished){

								// Tell opponent you are here
								if (!single_player){
									// Network play reports readiness every frame, and
									// Player_Not_Ready is sent just before a spawn.
									network_sync.Player_Ready();
								}
								
								// Wait for other player to be ready
								bool opponent_ready = false;
								
								zoom_control.interactable = true;
								
								if (!single_player){
									opponent_ready = network_sync.opponent_ready;
								}else{
									opponent_ready = true;
								}
								
								// Single player is always ready; network play waits for the
								// opponent's flag.
								if (opponent_ready){
									
									if (wait_screen){
										Debug.Log("Wait screen");
										if (wait_screen_object != null){
											Destroy(wait_screen_object);
										}
									}
									
										// Activate next slider
									if (next_slider && !ApplicationModel.wait_for_screen_message){
										next_slider = false;
										
										if (!single_player){
											network_sync.Player_Not_Ready();
										}
										
										// Change the player sliding
										if (!single_player){
											// In network play the flip starts from the shared
											// throwing player, so both sides arrive at the same
											// value.
											current_player = network_sync.current_throwing_player;
										}
										
										// Flips the thrower: 1 becomes 2, and 2 becomes 3, which
										// wraps back to 1.
										current_player = current_player + 1;
										if (current_player > 2)
										{
											current_player = 1;
										}
										
										if (!single_player){
											network_sync.current_throwing_player = current_player;
											
											// Only the side whose network id matches the thrower
											// shows arrows and transmits positions.
											if (network_sync.current_throwing_player == network_sync.my_network_id){
												arrows_control.display_buttons = true;
												transmitting = true;
											}else{
												arrows_control.display_buttons = false;
												transmitting = false;
											}
										}
										
										// Advances before scoring, so the score covers every puck
										// thrown so far, and the new index is where the next puck
										// goes.
										count_index++;
										
										Calculate_Current_Score();
										
										// Once count_index reaches round_slider_count no puck is
										// spawned; the round-end block below runs in the same
										// frame.
										if (count_index < round_slider_count) {
											
											if (current_player == 1) {
												player_puck[count_index] = 1;
												Load_Red_Counter(count_index);
											}
											else if (current_player == 2) {
												player_puck[count_index] = 2;
												Load_Blue_Counter(count_index);
											}
											
											// Each throw starts at position 0, and the opponent is
											// told so that its camera matches.
											throw_position = 0;
											
											sliders_in_play[count_index].move_location = true;
											sliders_in_play[count_index].current_location = throw_position;
											
											if (!single_player){
												network_sync.Send_Camera_Change(throw_position);
											}
										}
									}
								}else{
									
									// Wait a bit in case there is no message 
									network_timer -= Time.deltaTime;
									
									if (network_timer < 0){
										Debug.Log("Checking for oppoent ready");
										network_timer = 1.0f;
										
										if (!single_player){
											network_sync.Request_Status();
										}
										
										// Load screen saying waiting for connection
										if (!wait_screen){
											wait_screen = true;
											wait_screen_object = (GameObject)Instantiate(Resources.Load("Wait_Screen"));
										}
									}
								}
							}
							
							// When round hits its limit
							if (count_index == round_slider_count) {
								Calculate_Current_Score();
								round_finished = true;
								
								Resources.UnloadUnusedAssets();
								
								// Get points from round and add to match
								if (red_score > blue_score)
								{
									red_match_score += red_score;
								}
								else if (blue_score > red_score)
								{
									blue_match_score += blue_score;
								}
								
								// Reset variables
								for (int x = 0; x < player_puck.Length; x++) {
									distance[x] = 9999;
									sort_distance[x] = 9999;
									
									location_of_puck[x] = Vector3.zero;
									remote_location_of_puck[x] = Vector3.zero;
									
									player_puck[x] = -1;
								}
								
								// Destroy current pucks left in game
								for (int x = 0; x < sliders_in_play.Length; x++) {
									if (sliders_in_play[x] != null){
										Destroy(sliders_in_play[x].gameObject);
									}
									sliders_in_play[x] = null;
								}
								
								// Back to -1 with next_slider set, so the next frame starts a
								// fresh round at index 0.
								count_index = -1;
								
								round_finished = false;
								next_slider = true;
								
								red_score = 0;
								blue_score = 0;
								
								
								// Check for end of game
								if ((red_match_score >= points_per_game) || (blue_match_score >= points_per_game)) {
									if (red_match_score != blue_match_score) {
										game_over = true;
									}
								}
							}
							
						}else{
							// Picks the victory or defeat message for the local player and loads
							// the VictoryPuck scene.
							Calculate_Current_Score();
							
							// On the joining side of a network game this player is blue.
							bool joining_side = !single_player && !ApplicationModel.hosting_network_game;
							if (joining_side ? blue_match_score > red_match_score : red_match_score > blue_match_score)
							{
								ApplicationModel.victory_message = 1;
								Application.LoadLevel("VictoryPuck");
								
								// Tournament play posts the score either way, but only a win
								// unlocks the next opponent.
								if (tournment_mode){
									Record_Online_Score();
									Unlock_Next_Challenger();
								}
							}
							else
							{
								if (tournment_mode){
									Record_Online_Score();
								}
								
								ApplicationModel.victory_message = 2;
								
								Application.LoadLevel("VictoryPuck");
							}
						}
						
						
						// Update score
						if (!ApplicationModel.networked_game || single_player)
						{
							red_text.text = "Player: ";
							
							red_matchtext.text = red_match_score.ToString();
							red_roundtext.text = red_score.ToString();
							
							blue_text.text = "Computer: ";
							blue_matchtext.text = blue_match_score.ToString();
							blue_roundtext.text = blue_score.ToString();
						} 
						else if (ApplicationModel.hosting_network_game)
						{
							red_text.text = "You: ";
							
							red_matchtext.text = red_match_score.ToString();
							red_roundtext.text = red_score.ToString();
							
							blue_text.text = "Them: ";
							
							blue_matchtext.text = blue_match_score.ToString();
							blue_roundtext.text = blue_score.ToString();
							
						} 
						else
						{
							red_text.text = "Them: ";
							
							red_matchtext.text = red_match_score.ToString();
							red_roundtext.text = red_score.ToString();
							
							blue_text.text = "You: ";
							
							blue_matchtext.text = blue_match_score.ToString();
							blue_roundtext.text = blue_score.ToString();
						}
					}
				}
			}
		}
		
			
		
		}
	}
	
	/// <summary>
	/// In network games, every physics step either sends all local puck positions or parses the
	/// opponent's latest string.
	/// </summary>
	void FixedUpdate(){
		if (!single_player){
			if (transmitting){
				
				network_locations = string.Empty;
				
				for (int i=0; i < location_of_puck.Length; i++){
					
					// Each record is "index X x Y y Z z #"; for example puck 0 at (1.5, 0.2, 3)
					// gives "0X1.5Y0.2Z3#".
					network_locations += i.ToString() + "X" + location_of_puck[i].x.ToString() + "Y" + location_of_puck[i].y.ToString() + "Z" + location_of_puck[i].z.ToString() + "#";
					
				}
				network_sync.Send_Puck_Locations(network_locations);
			}
			
			if (!transmitting){
				string extracted_index = string.Empty;
				string extracted_x = string.Empty;
				string extracted_y = string.Empty;
				string extracted_z = string.Empty;
				string extracted_network_data = string.Empty;
				
				network_locations = network_sync.remote_locations;
				
				// The string is scanned one character at a time, with the letters and "#" acting
				// as field separators.
				for (int i=0; i < network_locations.Length; i++){
					
					// Each marker closes the field read before it. So the text before "X" is the
					// index, before "Y" the x, before "Z" the y, and before "#" the z.
					if (network_locations.Substring(i,1) == "X"){
						extracted_index = extracted_network_data;
						extracted_network_data = string.Empty;
					}else if (network_locations.Substring(i,1) == "Y"){
						extracted_x = extracted_network_data;
						extracted_network_data = string.Empty;
					}else if (network_locations.Substring(i,1) == "Z"){
						extracted_y = extracted_network_data;
						extracted_network_data = string.Empty;
					}else if (network_locations.Substring(i,1) == "#"){
						extracted_z = extracted_network_data;
						extracted_network_data = string.Empty;
						
						int place;
						float temp_x;
						float temp_y;
						float temp_z;
						
						// Records with a bad index or unparsable numbers are dropped, and the
						// previous position for that slot is kept.
						if (remote_location_of_puck != null &&
						    int.TryParse(extracted_index, out place) &&
						    place >= 0 && place < remote_location_of_puck.Length &&
						    float.TryParse(extracted_x, out temp_x) &&
						    float.TryParse(extracted_y, out temp_y) &&
						    float.TryParse(extracted_z, out temp_z)){
							
							remote_location_of_puck[place] = new Vector3(temp_x, temp_y, temp_z);
						}
						
						// Fields are cleared after each record so that nothing leaks into the next
						// one.
						extracted_x = string.Empty;
						extracted_y = string.Empty;
						extracted_z = string.Empty;
						extracted_index = string.Empty;
					}else{
						// Any other character is added to the field being read.
						extracted_network_data = extracted_network_data + network_locations.Substring(i,1);
					}
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Rebuilds red_score and blue_score from zero; callers run it after changing count_index or
	/// while waiting between challenge throws.
	/// </summary>
	private void Calculate_Current_Score(){
		
		// Bounce games add every owned puck's bounce_score: owner 1 counts for red, any other
		// owner except -1 for blue.
		if (bounceboard){
			
			red_score = 0;
			blue_score = 0;
			
			for (int x=0; x<count_index; x++){
				if (sliders_in_play[x].my_player_number != -1){
					if (sliders_in_play[x].my_player_number == 1){
						red_score += sliders_in_play[x].bounce_score;
					}else{
						blue_score += sliders_in_play[x].bounce_score;
					}
				}
			}
			
		}else{
			
			int score = 0;
			
			red_score = 0;
			blue_score = 0;
			
			// Pucks outside all zones get 9999, so after sorting they fall to the end and
			// Get_Score skips them.
			for (int x=0; x<count_index; x++){
				score = Calculate_Puck_Score(x);
				if (score != -1 ){
					distance[x] = Calculate_Puck_Distance(x);
					sort_distance[x] = Calculate_Puck_Distance(x);
				}else{
					distance[x] = 9999;
					sort_distance[x] = 9999;
				}
			}
			
			// Ascending order puts the closest scoring puck first.
			Array.Sort(sort_distance);
			
			// Only the owner of the closest scoring puck scores. Example: red pucks at 0.5 and 1.2
			// worth 3 and 2, blue at 0.9 worth 4; the sorted order is 0.5, 0.9, 1.2, so red gets 3
			// and blue 0.
			int player = Who_Is_Currently_Winning();
			if (player != -1){
				if (player == 1){
					red_score = Get_Score(player);
				}
				if (player == 2){
					blue_score = Get_Score(player);
				}
			}
		}
	}
		
	/// <summary>
	/// Adds the puck scores of player_to_score in closest-first order and stops at the first
	/// scoring puck that belongs to anyone else.
	/// </summary>
	private int Get_Score(int player_to_score){
		// For each distance, do some calculation
		int score = 0;
		for (int x=0; x<count_index; x++){
			if (sort_distance[x] != 9999){
				// Identify player from distance
				int puck_index = Get_Player_Based_On_Distance(sort_distance[x]);
				if (player_to_score == player_puck[puck_index]){
					score += Calculate_Puck_Score(puck_index);
				}else{
					return score;
				}
			}
		}
		return score;
	}
	
	
	
	/// <summary>
	/// Returns the owner of the closest scoring puck, or -1 when no puck thrown so far scores.
	/// </summary>
	private int Who_Is_Currently_Winning(){
		for (int x=0; x<count_index; x++){
			if (sort_distance[x] != 9999){
				float shortest_distance = sort_distance[x];	
				int puck_index = Get_Player_Based_On_Distance(shortest_distance);
				
				if (puck_index == -1){
					Debug.Log ("Problem. Player not found");
					return -1;
				}else{
					return player_puck[puck_index];
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Despite its name this returns a puck index, the first with exactly that distance; equal
	/// distances always map to the lower index.
	/// </summary>
	private int Get_Player_Based_On_Distance(float distance_to_find){
		for (int x=0; x<count_index; x++){
			if (distance[x] == distance_to_find){
				return x;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Spawns a red puck, configures it for the current mode, points the camera at it and stores it
	/// at the index given.
	/// </summary>
	private void Load_Red_Counter(int index){
	
		load_slider = (GameObject)Instantiate(Resources.Load("CrossRedPuck"));
		load_slider.name = "RedPuck " + index.ToString();
		load_slider.GetComponent<Cross_Slider_Controller>().slider_counter = index;
		load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolition_game;

		// The topper is swapped only for a non-default skin, matching the template check in Start.
		if (ApplicationModel.puck_skin != "red"){
			Load_Skin(load_slider);
		}
		
		if (!single_player){
			load_slider.GetComponent<Cross_Slider_Controller>().single_player = false;
			load_slider.GetComponent<Cross_Slider_Controller>().network_sync = network_sync;
			load_slider.GetComponent<Cross_Slider_Controller>().network_game_controls = this;
			load_slider.GetComponent<Cross_Slider_Controller>().network_active_counter = true;
			load_slider.GetComponent<Cross_Slider_Controller>().network_mode = true;
			load_slider.GetComponent<Cross_Slider_Controller>().current_player_id = network_sync.current_throwing_player;
			
			// In network play the owner number is this side's network id; in single player red is
			// always 1.
			load_slider.GetComponent<Cross_Slider_Controller>().my_player_number = network_sync.my_network_id;
			
			load_slider.GetComponent<Cross_Slider_Controller>().arrow_control = arrow_control;
			
			load_slider.GetComponent<Cross_Slider_Controller>().shuffle_game = shuffleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().cross_game = crossboard;
			load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolition_game;
			load_slider.GetComponent<Cross_Slider_Controller>().angle_game = angleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().opponent_level = opponent_level;
			load_slider.GetComponent<Cross_Slider_Controller>().bounce_game = bounceboard;
			
		}else{
			load_slider.GetComponent<Cross_Slider_Controller>().single_player = true;
			load_slider.GetComponent<Cross_Slider_Controller>().network_sync = null;
			load_slider.GetComponent<Cross_Slider_Controller>().network_game_controls = this;
			load_slider.GetComponent<Cross_Slider_Controller>().network_active_counter = true;
			load_slider.GetComponent<Cross_Slider_Controller>().network_mode = false;
			load_slider.GetComponent<Cross_Slider_Controller>().current_player_id = current_player;
			
			load_slider.GetComponent<Cross_Slider_Controller>().my_player_number = 1;

			load_slider.GetComponent<Cross_Slider_Controller>().arrow_control = arrow_control;
			
			load_slider.GetComponent<Cross_Slider_Controller>().shuffle_game = shuffleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().cross_game = crossboard;
			load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolition_game;
			load_slider.GetComponent<Cross_Slider_Controller>().angle_game = angleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().opponent_level = opponent_level;
			load_slider.GetComponent<Cross_Slider_Controller>().bounce_game = bounceboard;
		}

		// The camera follows the new puck and resets, as part of setting up the throw.
		camera_control.counter_trans = load_slider.transform;
		camera_control.reset_camera = true;
		
		// Match play passes count_index here; challenge play passes the preset count plus the
		// player's counter, which works out to the same index.
		sliders_in_play[index] = load_slider.GetComponent<Cross_Slider_Controller>();
		
		camera_control.end_of_round_reset = false;
		
	}
	
	/// <summary>
	/// Same as Load_Red_Counter, but for a blue puck, the opponent's topper skin, and owner 2 in
	/// single player.
	/// </summary>
	private void Load_Blue_Counter(int index){
		
		load_slider = (GameObject)Instantiate(Resources.Load("CrossBluePuck"));
		load_slider.name = "BluePuck " + index.ToString();
		load_slider.GetComponent<Cross_Slider_Controller>().slider_counter = index;
		load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolition_game;

		if (ApplicationModel.puck_skin_opp != "blue"){
			Load_Skin_Opp(load_slider);
		}

		if (!single_player){
			load_slider.GetComponent<Cross_Slider_Controller>().single_player = false;
			load_slider.GetComponent<Cross_Slider_Controller>().network_sync = network_sync;
			load_slider.GetComponent<Cross_Slider_Controller>().network_game_controls = this;
			load_slider.GetComponent<Cross_Slider_Controller>().network_active_counter = true;
			load_slider.GetComponent<Cross_Slider_Controller>().network_mode = true;
			load_slider.GetComponent<Cross_Slider_Controller>().current_player_id = network_sync.current_throwing_player;
			
			load_slider.GetComponent<Cross_Slider_Controller>().my_player_number = network_sync.my_network_id;
			
			load_slider.GetComponent<Cross_Slider_Controller>().arrow_control = arrow_control;
			
			load_slider.GetComponent<Cross_Slider_Controller>().shuffle_game = shuffleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().cross_game = crossboard;
			load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolition_game;
			load_slider.GetComponent<Cross_Slider_Controller>().angle_game = angleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().opponent_level = opponent_level;
			load_slider.GetComponent<Cross_Slider_Controller>().bounce_game = bounceboard;
			
		}else{
			load_slider.GetComponent<Cross_Slider_Controller>().single_player = true;
			load_slider.GetComponent<Cross_Slider_Controller>().network_sync = null;
			load_slider.GetComponent<Cross_Slider_Controller>().network_game_controls = this;
			load_slider.GetComponent<Cross_Slider_Controller>().network_active_counter = true;
			load_slider.GetComponent<Cross_Slider_Controller>().network_mode = false;
			load_slider.GetComponent<Cross_Slider_Controller>().current_player_id = current_player;
			
			load_slider.GetComponent<Cross_Slider_Controller>().my_player_number = 2;

			load_slider.GetComponent<Cross_Slider_Controller>().arrow_control = arrow_control;
			
			load_slider.GetComponent<Cross_Slider_Controller>().shuffle_game = shuffleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().cross_game = crossboard;
			load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolition_game;
			load_slider.GetComponent<Cross_Slider_Controller>().angle_game = angleboard;
			load_slider.GetComponent<Cross_Slider_Controller>().opponent_level = opponent_level;
			load_slider.GetComponent<Cross_Slider_Controller>().bounce_game = bounceboard;
		}

		camera_control.counter_trans = load_slider.transform;
		camera_control.reset_camera = true;

		sliders_in_play[index] = load_slider.GetComponent<Cross_Slider_Controller>();
		
		camera_control.end_of_round_reset = false;

	}
		
	/// <summary>
	/// The puck's own current_distance is used directly as its sort key.
	/// </summary>
	private float Calculate_Puck_Distance(int index){
		
		return sliders_in_play[index].current_distance;
	}	
		
	/// <summary>
	/// Returns -1 when the puck is in no zone. Later tests override earlier ones, but zone 2 needs
	/// zone 1 clear and zone 3 needs zone 2 clear: flags 2 and 3 together give 2, while zones 4 and
	/// 5 override with no condition.
	/// </summary>
	private int Calculate_Puck_Score(int index){
		
		if (challenge_marker != "*"){
			int score = -1;
			
			if (sliders_in_play[index].cross_score_1 && !sliders_in_play[index].no_score_zone){
				score = 1;
			}
			if (sliders_in_play[index].cross_score_2 && !sliders_in_play[index].cross_score_1){
				score = 2;
			}
			if (sliders_in_play[index].cross_score_3 && !sliders_in_play[index].cross_score_2){
				score = 3;
			}
			if (sliders_in_play[index].cross_score_4 ){
				score = 4;
			}
			if (sliders_in_play[index].cross_score_5 ){
				score = 5;
			}
			
			return score;
		}else{
			int score = -1;
			
			if (sliders_in_play[index].cross_score_1 && !sliders_in_play[index].no_score_zone){
				score = 1;
			}
			if (sliders_in_play[index].cross_score_2 && !sliders_in_play[index].cross_score_1){
				score = 1;
			}
			if (sliders_in_play[index].cross_score_3 && !sliders_in_play[index].cross_score_2){
				score = 1;
			}
			if (sliders_in_play[index].cross_score_4 ){
				score = 1;
			}
			if (sliders_in_play[index].cross_score_5 ){
				score = 1;
			}
			
			return score;
		}
	}

	/// <summary>
	/// Moves the active puck one throw position anticlockwise (0 wraps to 3), rotating the top-down
	/// camera to match; presses during the cooldown are ignored.
	/// </summary>
	public void Camera_Left(){
		
		// Move slider location
		
		if (arrow_cooldown < 0f){
			
			arrow_movement = true;
			arrow_cooldown = arrow_cooldown_time;
			
			throw_position = throw_position - 1;
			
			if (throw_position < 0){
				throw_position = 3;
			}
			
			// Position to camera yaw: 0 to 0°, 1 to 270°, 2 to 180°, 3 to 90°.
			switch (throw_position){
				case 0:
					above_camera.eulerAngles = new Vector3(90,0,0);
					break;
				case 1:
					above_camera.eulerAngles = new Vector3(90,270,0);
					break;
				case 2:
					above_camera.eulerAngles = new Vector3(90,180,0);
					break;
				case 3:
					above_camera.eulerAngles = new Vector3(90,90,0);
					break;
			}
			
			
			// Writes to the current puck, so count_index must point at a spawned puck when the
			// arrows are used.
			sliders_in_play[count_index].move_location = true;
			sliders_in_play[count_index].current_location = throw_position;
			
			if (!single_player){
				network_sync.Send_Camera_Change(throw_position);
			}
		}
	}
	
	
	/// <summary>
	/// Same as Camera_Left, stepping the other way (3 wraps to 0).
	/// </summary>
	public void Camera_Right(){
		
		// Move slider location
		
		if (arrow_cooldown < 0f){
		
			arrow_movement = true;
			arrow_cooldown = arrow_cooldown_time;

			throw_position = throw_position + 1;
		
			if (throw_position > 3){
				throw_position = 0;
			}
		
			switch (throw_position){
				case 0:
					above_camera.eulerAngles = new Vector3(90,0,0);
					break;
				case 1:
					above_camera.eulerAngles = new Vector3(90,270,0);
					break;
				case 2:
					above_camera.eulerAngles = new Vector3(90,180,0);
					break;
				case 3:
					above_camera.eulerAngles = new Vector3(90,90,0);
					break;
			}
		
			sliders_in_play[count_index].move_location = true;
			sliders_in_play[count_index].current_location = throw_position;
			
			if (!single_player){
				network_sync.Send_Camera_Change(throw_position);
			}
			
		}
	}
	
	// UI Stuff
	
	private void Open_Pucks_Per_Game_Screen(){
		
		// The shared Number_Selection prefab is reused; the chosen string is later passed to
		// int.Parse, so every option must be a whole number.
		puck_number_select = (GameObject)Instantiate(Resources.Load("GUI/Number_Selection"));
		number_selection = puck_number_select.GetComponent<Number_Select>();
		number_selection.box_title = "Pucks per round:";
		
		number_selection.options = new String[] {"1","2","3","4","5","7", "10", "15", "21", "30"};
		
	}
	
	private void Open_Points_Per_Game_Screen(){
		
		puck_number_select = (GameObject)Instantiate(Resources.Load("GUI/Number_Selection"));
		number_selection = puck_number_select.GetComponent<Number_Select>();
		
		number_selection.box_title = "Points per game:";
		number_selection.options = new String[] {"1","3","5","7","9","11", "15", "21", "31", "41"};
	
	}
	
	/// <summary>
	/// Opponent names depend on the board; locked_up_to comes from the saved level for that board,
	/// which is 0 when the key is missing.
	/// </summary>
	private void Opponent_Screen(){
		
		puck_number_select = (GameObject)Instantiate(Resources.Load("GUI/Number_Selection"));
		number_selection = puck_number_select.GetComponent<Number_Select>();
		number_selection.box_title = "Choose opponent:";
		
		if (shuffleboard){
			int level_reached = PlayerPrefs.GetInt("ShuffleLevel");
			
			number_selection.locked_up_to = level_reached;
			
			number_selection.options = new String[] {"Dim Dan","Frantic Fred","Silly Sally","Stormin Norman","Swift Sandy", "Cool Kate", "Perfect Pete"};
		}
		
		if (crossboard){
			int level_reached = PlayerPrefs.GetInt("CrossLevel");
			
			number_selection.locked_up_to = level_reached;
			
			number_selection.options = new String[] {"Tired Tim","Lazy Larry","Normal Norm","Chipper Chuck","Hot Harry", "Speedy Sue", "Super Cindy"};
		}
		
		if (angleboard){
			int level_reached = PlayerPrefs.GetInt("AngleLevel");
			
			number_selection.locked_up_to = level_reached;
			
			number_selection.options = new String[] {"DunceDave","Idle Idris","Average Ida","Bouncing Baz","Super Shaun", "Fab Rab", "Brill Phil"};
		}
		
		if (bounceboard){
			int level_reached = PlayerPrefs.GetInt("BounceLevel");
			
			number_selection.locked_up_to = level_reached;
			
			number_selection.options = new String[] {"DunceDave","Idle Idris","Average Ida","Bouncing Baz","Super Shaun", "Fab Rab", "Brill Phil"};
		}
	}
	
	/// <summary>
	/// Reverses the chosen index into a level: 0 gives 7 and 6 gives 1.
	/// </summary>
	private int Get_Opponent_Level(int name_number){
		
		return 7 - name_number;
	}
	
	/// <summary>
	/// Sizes the match arrays for one round, for example 5 pucks times 2 players gives 10 slots,
	/// and fills them with sentinels.
	/// </summary>
	private void Init_Game() {
		
		//  ---  Non challenge mode  ---
		
		// Init game variables
		round_slider_count = sliders_per_game * players;

		distance = new float[round_slider_count];
		sort_distance = new float[round_slider_count];
		
		player_puck = new int[round_slider_count];

		location_of_puck = new Vector3[round_slider_count];
		remote_location_of_puck = new Vector3[round_slider_count];
		
		for (int i=0; i<distance.Length; i++){
			distance[i] = 9999; 
			sort_distance[i] = 9999; 
			player_puck[i] = -1; 

			location_of_puck[i] = Vector3.zero; 
			remote_location_of_puck[i] = Vector3.zero; 
		}
		
		sliders_in_play = new Cross_Slider_Controller[(sliders_per_game * players)];
	}
	
	
	/// <summary>
	/// Challenge arrays have a fixed capacity of 50 slots, shared by the preset pucks and the
	/// player's pucks.
	/// </summary>
	private void Init_Challenge() {
	
		//  ---  Challenge mode  ---
	
		int max_pucks = 50;
		
		round_slider_count = int.Parse(challenge_pucks);

		sliders_in_play = new Cross_Slider_Controller[max_pucks];
		
		distance = new float[max_pucks];
		sort_distance = new float[max_pucks];
		
		player_puck = new int[max_pucks];

		location_of_puck = new Vector3[max_pucks]; 
		remote_location_of_puck = new Vector3[max_pucks]; 
		
		player_puck_counter = -1;
	}
	
	/// <summary>
	/// Clears all scores and reloads the preset layout; Start and Reset_Challenge both call it.
	/// </summary>
	private void Load_Challenge() {
	
		//  ---  Challenge mode  ---
		
		red_match_score = 0;
		blue_match_score = 0;
		
		red_score = 0;
		blue_score = 0;
		
		Import_Puck_Layout();

	}
	
	/// <summary>
	/// Resets every slot, then creates one blue preset puck per layout line, placed at that line's
	/// coordinates.
	/// </summary>
	void Import_Puck_Layout(){
		
		for (int i=0; i<sliders_in_play.Length; i++){
			distance[i] = 9999; 
			sort_distance[i] = 9999; 
			player_puck[i] = -1; 
			
			location_of_puck[i] = Vector3.zero; 
			remote_location_of_puck[i] = Vector3.zero; 
		}
		
		string data_line;
		string data = string.Empty;
		
		int spacer = 0;
	
		challenge_puck_counter = 0;
		
		TextAsset layout_text = null;
		StringReader theReader = null;
		
		layout_text = Resources.Load<TextAsset>("Challenges/Layouts/" + challenge_layout);
		
		
		if (layout_text != null){
			
			Debug.Log("Ready to load challenge pucks2");
			
			theReader = new StringReader(layout_text.text);
			
			if (theReader == null){
				Debug.Log ("Challenge data not found or not readable");
			}else{
			
				while ((data_line = theReader.ReadLine()) != null) {
					// Lines of three characters or fewer are skipped, so blank lines do no harm.
					if (data_line.Length > 3){
						
						// Parsing fake CSV - keep yourself sane
						spacer = data_line.IndexOf("|");
						
						// x is the text from index 2 up to "|", and z the text starting 3
						// characters after it. For "X:1.25|Z:-0.5" this gives x "1.25" and z
						// "-0.5".
						string x_string = data_line.Substring(2,spacer - 2);
						
						string z_string = data_line.Substring(spacer + 3, data_line.Length - (spacer + 3));
						
						load_slider = (GameObject)Instantiate(Resources.Load("CrossBluePuck"));
						load_slider.name = "BluePuck" + challenge_puck_counter.ToString();
						load_slider.GetComponent<Cross_Slider_Controller>().slider_counter = challenge_puck_counter;
						load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = false;

						load_slider.GetComponent<Cross_Slider_Controller>().single_player = true;
						load_slider.GetComponent<Cross_Slider_Controller>().network_sync = null;
						load_slider.GetComponent<Cross_Slider_Controller>().network_game_controls = this;
						load_slider.GetComponent<Cross_Slider_Controller>().network_active_counter = true;
						load_slider.GetComponent<Cross_Slider_Controller>().network_mode = false;
						load_slider.GetComponent<Cross_Slider_Controller>().current_player_id = 1;
						
						// Preset pucks belong to player 2, which is what
						// Challenge_Count_Out_Of_Play counts as knockouts.
						load_slider.GetComponent<Cross_Slider_Controller>().my_player_number = 2;
						
						load_slider.GetComponent<Cross_Slider_Controller>().shuffle_game = shuffleboard;
						load_slider.GetComponent<Cross_Slider_Controller>().cross_game = crossboard;
						load_slider.GetComponent<Cross_Slider_Controller>().demolition_game = demolitionboard;
						load_slider.GetComponent<Cross_Slider_Controller>().angle_game = angleboard;
						load_slider.GetComponent<Cross_Slider_Controller>().opponent_level = opponent_level;
						
						load_slider.GetComponent<Cross_Slider_Controller>().arrow_control = arrow_control;
						
						load_slider.GetComponent<Cross_Slider_Controller>().challenge_mode = true;
						load_slider.GetComponent<Cross_Slider_Controller>().challenge_x = float.Parse(x_string);
						load_slider.GetComponent<Cross_Slider_Controller>().challenge_z = float.Parse(z_string);
						
						sliders_in_play[challenge_puck_counter] = load_slider.GetComponent<Cross_Slider_Controller>();
						
						challenge_puck_counter++;
						// Each preset puck advances count_index too, so the player's first puck
						// lands right after the layout.
						count_index++;
						
					}
				}
			}
			theReader.Close();
		}
	}
	
	/// <summary>
	/// Challenge play is one round against a fixed layout; the player always throws, and the
	/// outcome is decided as each new puck is requested.
	/// </summary>
	private void Challenge_Mode_Update_Loop(){
		// --- CHALLENGE MODE BEST OF ONE ROUND - PLAYER VS COMPUTER ---
		
		// Get number of pucks required to complete challenge
		// Track number of pucks thrown already
		// Lock out controls once all pucks have been thrown
		// Check end game conditions and report back to user
		
		if (display_challenge_information){
			
			display_challenge_information = false;
			Display_Challenge();
			
		}
			
		
		// The cross board needs the arrow buttons and their cooldown here, since the match loop
		// does not run in challenge mode.
		if (challenge_board == "Cross"){
		
			arrows_control.display_buttons = true;
			
			arrow_cooldown = arrow_cooldown - Time.deltaTime;
			
			if (arrow_cooldown < 0f){
				arrow_movement = false;
			}
		}
		
		if (!game_over){
			
			if (!round_finished){
				
								// Activate next slider
				if (next_slider && !ApplicationModel.wait_for_screen_message){
					
					next_slider = false;
					
					// Change the player sliding
					current_player = 1;
					
					count_index++;
					
					player_puck_counter++;
					
					// Now check whether the game is finished or not
					Check_Endgame_Conditions();
					
					if (!game_over){
					
						if (current_player == 1) {
							player_puck[count_index] = 1;
							// The index equals count_index: with 3 presets count_index is 3 on the
							// first request and the player counter is 0, so 3 + 0 = 3.
							Load_Red_Counter(challenge_puck_counter + player_puck_counter);
						}
						
						throw_position = 0;
						
						sliders_in_play[count_index].move_location = true;
						sliders_in_play[count_index].current_location = throw_position;
					}
				}else{
					// Between throws the score target is checked again, on a fresh score, so the
					// challenge can be passed as soon as a moving puck settles into scoring
					// position, not just when the next puck is requested. The zone and knockout
					// targets must stand met as the last puck request found them.
					if (challenge_min_score_number != -1){
						if (!game_over){
							Calculate_Current_Score();
							if (red_score >= challenge_min_score_number && z1_check && z2_check && z3_check && z4_check && z5_check && knockout_check){
								
								GameObject loaded_dialog = (GameObject)Instantiate(Resources.Load("General_YesNo_Dialog"));
								yesno_dialog = loaded_dialog.GetComponent<General_YesNo_Dialog>();
								yesno_dialog.message = "Congratulations! You passed the challenge!";
								yesno_dialog.button1_message = "Retry";
								yesno_dialog.button2_message = "Okay";
								end_game_dialog = true;
							
								Unlock_New_Challenges(challenge_actual_level, challenge_achievement);
								game_over = true;
								
							}
						}
					}
				}
				
			}
		}else{
			// After the game is over, the main menu button is hidden and the dialog answer decides
			// between a retry and a return to the challenge screen.
			main_menu_button.active = false;
			// end game dialog for retry - with score somehow remote from slider
			if (end_game_dialog){
				// yes_feedback restarts the same challenge; no_feedback sets
				// go_to_challenge_screen and loads the Resized scene.
				if(yesno_dialog.yes_feedback){
					Reset_Challenge();
					yesno_dialog.Close_Dialog();
					
					end_game_dialog = false;
				}

				if(yesno_dialog.no_feedback){
					round_finished = true;
					yesno_dialog.Close_Dialog();
					
					
					end_game_dialog = false;
					
					ApplicationModel.go_to_challenge_screen = true;
					Application.LoadLevel("Resized");
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the challenge description in a one-button dialog.
	/// </summary>
	private void Display_Challenge(){
		
		display_challenge_box = (GameObject)Instantiate(Resources.Load("General_Dialog"));
		display_challenge_box.GetComponent<General_Dialog>().message = challenge_desc;
		display_challenge_box.GetComponent<General_Dialog>().button_message = "Let's go!";
	
	}
	
	/// <summary>
	/// Counts player 1's pucks in a zone, using the same overlap rules as Calculate_Puck_Score. On
	/// the cross board, zone 3 drops the zone 2 exclusion, and zone 1 requires cross_score_0 to be
	/// clear.
	/// </summary>
	int Challenge_Count_Zone(int zone){
		
		// Counts the total number of pucks in a zone.
		
		int total_in_zone = 0;
		
		for (int x=0; x<sliders_in_play.Length; x++){
			if (sliders_in_play[x] != null){
				
				switch (zone){
					
					case 1:
						if (sliders_in_play[x].cross_score_1 && !sliders_in_play[x].cross_score_0 && sliders_in_play[x].my_player_number == 1){
							total_in_zone++;
						}
						break;
					case 2:
						if (sliders_in_play[x].cross_score_2 && !sliders_in_play[x].cross_score_1 && sliders_in_play[x].my_player_number == 1){
							total_in_zone++;
						}
						break;
					case 3:
						if ((sliders_in_play[x].cross_score_3 && !sliders_in_play[x].cross_score_2 && sliders_in_play[x].my_player_number == 1) || (crossboard && sliders_in_play[x].cross_score_3 && sliders_in_play[x].my_player_number == 1)){
							total_in_zone++;
						}
						break;
					case 4:
						if ((sliders_in_play[x].cross_score_4 && sliders_in_play[x].my_player_number == 1) || (crossboard && sliders_in_play[x].cross_score_4 && sliders_in_play[x].my_player_number == 1)){
							total_in_zone++;
						}
						break;
					case 5:
						if ((sliders_in_play[x].cross_score_5 && sliders_in_play[x].my_player_number == 1) || (crossboard && sliders_in_play[x].cross_score_5 && sliders_in_play[x].my_player_number == 1)){
							total_in_zone++;
						}
						break;
						
				}
				
				
			}
		}
		
		return total_in_zone;
	}
	
	/// <summary>
	/// Counts player 2 pucks marked out of play, that is the preset pucks knocked out.
	/// </summary>
	int Challenge_Count_Out_Of_Play(){
		int total_out = 0;
		
		for (int x=0; x<sliders_in_play.Length; x++){
			if (sliders_in_play[x] != null){
				
				if(sliders_in_play[x].out_of_play && sliders_in_play[x].my_player_number == 2){
					total_out++;
				}
			}
		}
		
		return total_out;
	}


	/// <summary>
	/// Returns true once every zone and knockout target has been met at some point, because the
	/// flags latch. With "*" it instead counts all scoring pucks of either owner against
	/// challenge_min_score.
	/// </summary>
	bool Check_Challenge_Condition(){
		
		if (challenge_marker != "*"){
		
			// A target of -1 disables that zone's condition. Once set, each check flag stays true
			// until Reset_Challenge clears it.
			if (Challenge_Count_Zone(1) >= int.Parse(challenge_z1) || int.Parse(challenge_z1) == -1){
				z1_check = true;
			}
			
			if (Challenge_Count_Zone(2) >= int.Parse(challenge_z2) || int.Parse(challenge_z2) == -1){
				z2_check = true;
			}
			
			if (Challenge_Count_Zone(3) >= int.Parse(challenge_z3) || int.Parse(challenge_z3) == -1){
				z3_check = true;
			}
			
			if (Challenge_Count_Zone(4) >= int.Parse(challenge_z4) || int.Parse(challenge_z4) == -1){
				z4_check = true;
			}
			
			if (Challenge_Count_Zone(5) >= int.Parse(challenge_z5) || int.Parse(challenge_z5) == -1){
				z5_check = true;
			}
			
			if (Challenge_Count_Out_Of_Play() >= int.Parse(challenge_knockouts) || int.Parse(challenge_knockouts) == -1){
				knockout_check = true;
			}
			
			if (z1_check && z2_check && z3_check && z4_check && z5_check && knockout_check){
				return true;
			}
			
		}else{
			
			int temp_score = 0;
			
			for (int x=0; x<sliders_in_play.Length; x++){
				if (sliders_in_play[x] != null){
					if (sliders_in_play[x].cross_score_1 || 
					    sliders_in_play[x].cross_score_2 || 
					    sliders_in_play[x].cross_score_3 || 
					    sliders_in_play[x].cross_score_4 || 
					    sliders_in_play[x].cross_score_5){
						temp_score++;
					}
				}
			}
			
			if (temp_score >= int.Parse(challenge_min_score)){
				return true;
			}
			
			
		}
		return false;
		
	}
	
	/// <summary>
	/// Restarts the challenge in place: it clears the flags and counters, destroys every puck
	/// including the presets, and reloads the layout.
	/// </summary>
	private void Reset_Challenge(){

		main_menu_button.active = true;
		
		display_challenge_information = false;
		
		next_slider = true;
		game_over = false;
		round_finished = false;
		z1_check = z2_check = z3_check = z4_check = z5_check = knockout_check = false;
		
		player_puck_counter = -1;
		count_index = -1;
		
		for (int x=0; x<sliders_in_play.Length; x++){
			if (sliders_in_play[x] != null){
				
				Debug.Log ("Deleting " + sliders_in_play[x].gameObject.name);
				Destroy (sliders_in_play[x].gameObject);
				sliders_in_play[x] = null;
			}
			
			distance[x] = 9999; 
			sort_distance[x] = 9999; 
			player_puck[x] = -1; 
			
			location_of_puck[x] = Vector3.zero; 
			remote_location_of_puck[x] = Vector3.zero; 
		}
		
		Load_Challenge();
		
	}
	
	/// <summary>
	/// Marks the challenge as passed by writing "#" at index challenge_actual_level of the saved
	/// string: "abcd" at level 1 becomes "a#cd". It then reports the achievement when online.
	/// </summary>
	public static void Unlock_New_Challenges(int challenge_actual_level, string challenge_achievement){
			
			string temp_challenges = PlayerPrefs.GetString("Challenges");
			
			temp_challenges = temp_challenges.Substring(0, challenge_actual_level) + "#" + temp_challenges.Substring(challenge_actual_level + 1, temp_challenges.Length - (challenge_actual_level + 1));
			
			PlayerPrefs.SetString("Challenges" , temp_challenges);
			PlayerPrefs.Save();
			
			Debug.Log ("Saving" + temp_challenges);
			
		
		if (ApplicationModel.online_mode_enabled && challenge_achievement != "NULL"){

			// Record achievement online
			Social.ReportProgress(challenge_achievement , 100.0, (bool success) => {});
		}
	}

	/// <summary>
	/// Runs once per puck request; it updates the labels, then decides pass, fail, or keep playing.
	/// </summary>
	void Check_Endgame_Conditions() {

		bool min_score_condition = false;
		bool challenge_condition = false;
		
		// With a score target set, the score is recomputed and shown as the target and the current
		// score.
		if (challenge_min_score_number != -1){
			
			min_score_condition = true;
			Calculate_Current_Score();
			
			blue_text.text = "Target: " + challenge_min_score.ToString() + "  Score: " + red_score.ToString();
			
		}else if (challenge_knockout_number != -1){
			
			blue_text.text = "Knockouts: " + Challenge_Count_Out_Of_Play();
		}

		
		
		// While pucks remain, only a pass ends the game early. With 3 pucks, counters 0 to 2 land
		// here and show 3, 2, 1 remaining, and counter 3 goes to the final check.
		if (player_puck_counter < challenge_pucks_number){
			red_text.text = "Pucks: ";
			red_matchtext.text = (challenge_pucks_number - player_puck_counter).ToString();
				
			if (Check_Challenge_Condition()){
				
				challenge_condition = true;
				
				// With a score target set, it must be met as well as the zone and knockout
				// conditions.
				if (min_score_condition){
					if (red_score >= challenge_min_score_number){
						challenge_condition = true;
					}else{
						challenge_condition = false;
					}
				}
				
				if (challenge_condition){
					GameObject loaded_dialog = (GameObject)Instantiate(Resources.Load("General_YesNo_Dialog"));
					yesno_dialog = loaded_dialog.GetComponent<General_YesNo_Dialog>();
					yesno_dialog.message = "Congratulations! You passed the challenge!";
					yesno_dialog.button1_message = "Retry";
					yesno_dialog.button2_message = "Okay";
					end_game_dialog = true;
				
					Unlock_New_Challenges(challenge_actual_level, challenge_achievement);
					game_over = true;
				}
			}
			
		}else{
			
			// Player has finished whole challenge - check for success
			
			red_text.text = "Pucks: ";
			
			if (Check_Challenge_Condition()){
				
				challenge_condition = true;
				
				if (min_score_condition){
					if (red_score >= challenge_min_score_number){
						challenge_condition = true;
					}else{
						challenge_condition = false;
					}
				}
				
				if (challenge_condition){
					GameObject loaded_dialog = (GameObject)Instantiate(Resources.Load("General_YesNo_Dialog"));
					yesno_dialog = loaded_dialog.GetComponent<General_YesNo_Dialog>();
					yesno_dialog.message = "Congratulations! You passed the challenge!";
					yesno_dialog.button1_message = "Retry";
					yesno_dialog.button2_message = "Okay";
					end_game_dialog = true;
				
					Unlock_New_Challenges(challenge_actual_level, challenge_achievement);
					game_over = true;
				}else{
				
					// A failure after the conditions held shows the score and knockout figures
					// above the failure message.
					GameObject loaded_dialog = (GameObject)Instantiate(Resources.Load("General_YesNo_Dialog"));
					yesno_dialog = loaded_dialog.GetComponent<General_YesNo_Dialog>();
					
					string target_score_string = string.Empty;
					
					if (min_score_condition){
						target_score_string = "Target : " + challenge_min_score.ToString() + "\nScore : " + red_score.ToString() + "\n\n";
					}
					
					if (challenge_knockout_number != -1){
						target_score_string = target_score_string + "Knockouts : " + Challenge_Count_Out_Of_Play().ToString() + "\n\n";
					}
					
					yesno_dialog.message = target_score_string + "Sorry, you failed the challenge! Do you want to try again or just admit defeat?";
					yesno_dialog.button1_message = "Retry";
					yesno_dialog.button2_message = "Okay";
					end_game_dialog = true;
					game_over = true;
				}
				
			}else{
				
				// A failure with the conditions unmet shows only the plain failure message.
				GameObject loaded_dialog = (GameObject)Instantiate(Resources.Load("General_YesNo_Dialog"));
				yesno_dialog = loaded_dialog.GetComponent<General_YesNo_Dialog>();
				yesno_dialog.message = "Sorry, you failed the challenge! Do you want to try again or just admit defeat?";
				yesno_dialog.button1_message = "Retry";
				yesno_dialog.button2_message = "Okay";
				end_game_dialog = true;
				game_over = true;
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Replaces the puck's "Top1" child with a clone of the skinned template; the old child is
	/// destroyed at the end of the frame.
	/// </summary>
	void Load_Skin(GameObject puck){

		GameObject to_remove = puck.transform.Find("Top1").gameObject;
		Destroy(to_remove);
		
		GameObject loaded_replacement;
		
		loaded_replacement = (GameObject)Instantiate(loaded_top.gameObject);
		
		loaded_replacement.transform.parent = puck.transform;
		
	}
	
	/// <summary>
	/// Loads the design texture named after the skin and applies it to the template's material.
	/// </summary>
	void Load_Top(){
		
		Texture2D top_design = Resources.Load<Texture2D>("Boards/Tops/Designs/" + ApplicationModel.puck_skin);
		top_renderer.material.SetTexture("_MainTex", top_design);
		
	}
	
	void Load_Skin_Opp(GameObject puck){

		GameObject to_remove = puck.transform.Find("Top1").gameObject;
		Destroy(to_remove);
		
		GameObject loaded_replacement;
		
		loaded_replacement = (GameObject)Instantiate(loaded_top_opp.gameObject);
		
		loaded_replacement.transform.parent = puck.transform;
		
	}
	
	void Load_Top_Opp(){
		
		Texture2D top_design = Resources.Load<Texture2D>("Boards/Tops/Designs/" + ApplicationModel.puck_skin_opp);
		top_renderer_opp.material.SetTexture("_MainTex", top_design);
		
	}
	
	/// <summary>
	/// Each call toggles between a full-screen top-down view and a strip at the top of the screen,
	/// hiding or restoring the surrounding buttons and panel.
	/// </summary>
	void Zoom_Camera(){
		
		zoomed = !zoomed;
		
		GameObject loaded_camera = GameObject.Find("Topdown_Camera");
		Camera cam = loaded_camera.GetComponent<Camera>();
		
		if (zoomed){
			
			main_menu_button.gameObject.active = false;
			sensitivity_control.gameObject.active = false;
			score_panel.active = false;
			
			if (retryButton != null){
				retryButton.active = false;
			}
			
			if (angleboard){
				
					loaded_camera.transform.localPosition = new Vector3(-111.79f,147.12f,49.571f);
					loaded_camera.transform.localEulerAngles = new Vector3(90f,271.3534f,0);
				
				// The zoomed viewport extends past the screen edges, from about -0.13 to 1.21 in
				// height, so the board fills the display.
				cam.rect = new Rect(-0.02f,-0.13f,1.04f,1.34f);
				
			}else if (shuffleboard){
				loaded_camera.transform.localPosition = new Vector3(31.624f,134.1f,150.0f);
				loaded_camera.transform.eulerAngles = new Vector3(90f,0f,0f);
			
				cam.rect = new Rect(-0.02f,-0.13f,1.04f,1.34f);
				
			}else if (bounceboard){
				loaded_camera.transform.localPosition = new Vector3(31.624f,134.1f,150.0f);
				loaded_camera.transform.eulerAngles = new Vector3(90f,0f,0f);
			
				cam.rect = new Rect(-0.02f,-0.13f,1.04f,1.34f);
				
			}else if (crossboard){
				// The cross board hides its arrows while zoomed, and previously_arrows brings them
				// back only if they were showing.
				if (arrows_control.display_buttons){
					previously_arrows = true;
				}else{
					previously_arrows = false;
				}
				arrows_control.display_buttons = false;
				
				cam.fieldOfView = 60.0f;
				cam.farClipPlane = 12.2f;
				
				loaded_camera.transform.localPosition = new Vector3(29.863f,159.77f,64.876f);

				cam.rect = new Rect(-0.02f,-0.13f,1.04f,1.34f);
				
			
			}
		}else{
			
			main_menu_button.gameObject.active = true;

			if (retryButton != null){
				retryButton.active = true;
			}
			
			sensitivity_control.gameObject.active = true;
			score_panel.active = true;
			
			if (angleboard){
				
				loaded_camera.transform.localPosition = new Vector3(-184.77f,33.059f,55.878f);
				loaded_camera.transform.localEulerAngles = new Vector3(23.535353f,89.99999f,0);
				
				// The unzoomed viewport is a strip starting at 0.74 of the screen height and 0.33
				// high.
				cam.rect = new Rect(-0.02f,0.74f,1.04f,0.33f);
				
			}else if (shuffleboard){
				loaded_camera.transform.localPosition = new Vector3(32.068f,115.09f,133.57f);
				loaded_camera.transform.eulerAngles = new Vector3(90f,0f,0f);
	
				cam.rect = new Rect(-0.02f,0.74f,1.04f,0.33f);
			
			}else if (bounceboard){
				loaded_camera.transform.localPosition = new Vector3(32.068f,115.09f,133.57f);
				loaded_camera.transform.eulerAngles = new Vector3(90f,0f,0f);
	
				cam.rect = new Rect(-0.02f,0.74f,1.04f,0.33f);
			
			}else if (crossboard){
				if (previously_arrows){
					arrows_control.display_buttons = true;
				}
				
				cam.fieldOfView = 60.0f;
				cam.farClipPlane = 12.2f;
				
				loaded_camera.transform.localPosition = new Vector3(29.7f,112.67f,65.5f);
				
				cam.rect = new Rect(-0.02f,0.74f,1.04f,0.33f);
			}
		}
	}
	
	/// <summary>
	/// After a tournament win, this moves the board's saved opponent level up by one; when no level
	/// is saved yet, it stores 0 and awards nothing.
	/// </summary>
	void Unlock_Next_Challenger() {
		
		if (shuffleboard)
		{
			if (PlayerPrefs.HasKey("ShuffleLevel"))
			{
				int temp_level = PlayerPrefs.GetInt("ShuffleLevel");

				// The achievement for the level just beaten is reported before the increment;
				// level 2 reports entry 2 and then saves 3.
				Unlock_SP_Achievements(temp_level);

				
				temp_level++;
				
				PlayerPrefs.SetInt("ShuffleLevel" , temp_level);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("ShuffleLevel" , 0);
				PlayerPrefs.Save();
			}
		}
		else if (crossboard)
		{
			if (PlayerPrefs.HasKey("CrossLevel"))
			{
				int temp_level = PlayerPrefs.GetInt("CrossLevel");

				Unlock_SP_Achievements(temp_level);
				
				temp_level++;
				
				PlayerPrefs.SetInt("CrossLevel" , temp_level);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("CrossLevel" , 0);
				PlayerPrefs.Save();
			}
		}
		else if (angleboard)
		{
			if (PlayerPrefs.HasKey("AngleLevel"))
			{
				int temp_level = PlayerPrefs.GetInt("AngleLevel");
				
				Unlock_SP_Achievements(temp_level);
				
				temp_level++;
				
				PlayerPrefs.SetInt("AngleLevel" , temp_level);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("AngleLevel" , 0);
				PlayerPrefs.Save();
			}
		}
		else if (bounceboard)
		{
			if (PlayerPrefs.HasKey("BounceLevel"))
			{
				int temp_level = PlayerPrefs.GetInt("BounceLevel");

				Unlock_SP_Achievements(temp_level);

				temp_level++;

				PlayerPrefs.SetInt("BounceLevel" , temp_level);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("BounceLevel" , 0);
				PlayerPrefs.Save();
			}
		}
	}

	void Unlock_SP_Achievements(int level_to_award){

		// Each list holds seven entries, one per opponent; level_to_award indexes them directly,
		// and a saved level of 7 or more, past the last opponent, has none left to award.
		string[] shuffleboard_achievements = new string[] {"SHUFFLE_ACHIEVEMENT_ID_1", "SHUFFLE_ACHIEVEMENT_ID_2", "SHUFFLE_ACHIEVEMENT_ID_3", "SHUFFLE_ACHIEVEMENT_ID_4", "SHUFFLE_ACHIEVEMENT_ID_5", "SHUFFLE_ACHIEVEMENT_ID_6", "SHUFFLE_ACHIEVEMENT_ID_7"};

		
		string[] crossboard_achievements = new string[] {"CROSS_ACHIEVEMENT_ID_1", "CROSS_ACHIEVEMENT_ID_2", "CROSS_ACHIEVEMENT_ID_3", "CROSS_ACHIEVEMENT_ID_4", "CROSS_ACHIEVEMENT_ID_5", "CROSS_ACHIEVEMENT_ID_6", "CROSS_ACHIEVEMENT_ID_7"}; 

		string[] angleboard_achievements = new string[] {"ANGLE_ACHIEVEMENT_ID_1", "ANGLE_ACHIEVEMENT_ID_2", "ANGLE_ACHIEVEMENT_ID_3", "ANGLE_ACHIEVEMENT_ID_4", "ANGLE_ACHIEVEMENT_ID_5", "ANGLE_ACHIEVEMENT_ID_6", "ANGLE_ACHIEVEMENT_ID_7"}; 
		
		// The bound check uses the cross list's length, and all three lists are the same length;
		// the bounce board has no list, so nothing is reported for it.
		if (ApplicationModel.online_mode_enabled && level_to_award < crossboard_achievements.Length){
			
			if (shuffleboard){
				Social.ReportProgress(shuffleboard_achievements[level_to_award] , 100d, (bool success) => {});
			}else if (crossboard){
				Social.ReportProgress(crossboard_achievements[level_to_award] , 100d, (bool success) => {});
			}else if (angleboard){
				Social.ReportProgress(angleboard_achievements[level_to_award] , 100d, (bool success) => {});
			}
		}

	}
	
	/// <summary>
	/// Posts the player's match total to the board's leaderboard, with the unused throw time used
	/// to break ties.
	/// </summary>
	void Record_Online_Score(){
		
		string leaderboard_shuffle = "SHUFFLE_LEADERBOARD_ID";
		string leaderboard_angle = "ANGLE_LEADERBOARD_ID";
		string leaderboard_cross = "CROSS_LEADERBOARD_ID";

		float time_taken = 0;

		// Throw timers are added up only for red pucks whose slot still holds a puck.
		for (int i=0; i<sliders_in_play.Length; i++){
			if(player_puck[i]==1 && sliders_in_play[i] != null){
				time_taken += sliders_in_play[i].puck_throw_timer;
			}
		}

		// The remaining time is clamped to the range 0 to 150 seconds, so 200 seconds of throwing
		// counts as 0.
		time_taken = Mathf.Clamp(150 - time_taken, 0, 150);

		// The game's points dominate and unused time breaks ties. Example: red_match_score 12 with
		// 30 seconds of throws gives 12*1000000 + 120*10000 = 13200000.
		int online_score = (red_match_score * 1000000) + (int)time_taken * 10000;

		if (shuffleboard){
			Social.ReportScore(online_score, leaderboard_shuffle, (bool success) => {});
		}

		if (crossboard){
			Social.ReportScore(online_score, leaderboard_cross, (bool success) => {});
		}

		if (angleboard){
			Social.ReportScore(online_score, leaderboard_angle, (bool success) => {});
		}

	}

	/// <summary>
	/// Opens the sensitivity panel unless one is already open; destroyed panels compare equal to
	/// null, so it can be opened again.
	/// </summary>
	public void Sensitivity_Menu(){
		
		Debug.Log ("Menu");
		if (sense_menu == null){
			sense_menu = (GameObject)Instantiate(Resources.Load("GUI/Sensitivity_Control"));
		}
	}
	
	/// <summary>
	/// Shows the menu, sensitivity, zoom and retry buttons only when no overlay or dialog is open
	/// and the view is not zoomed; while zoomed, the zoom button is left as it is so the view can
	/// be unzoomed.
	/// </summary>
	private void Set_Button_Conditions(){
		
		if (sense_menu == null && yesno_dialog == null && display_challenge_box == null && puck_number_select == null && !zoomed){
			
			sensitivity_control.gameObject.active = true;
			main_menu_button.gameObject.active = true;
			zoom_control.gameObject.active = true;
			
			if (retryButton != null){
				retryButton.active = true;
			}
		}else{
			sensitivity_control.gameObject.active = false;
			main_menu_button.gameObject.active = false;
			if (!zoomed){
				zoom_control.gameObject.active = false;
			}
			
			if (retryButton != null){
				retryButton.active = false;
			}
		}
	}
}
