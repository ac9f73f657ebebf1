/*
 * Runs one puck through a turn in one of four table layouts (cross, shuffle, angle, bounce), each
 * with its own launch rectangles and throw points. Start builds those rectangles for the chosen
 * mode, places the puck and resets the main camera controller. Each frame Update ranks the puck
 * using score flags that the Cross_Score_N triggers set, then either copies a remote player's
 * position (puppet mode) or handles the local touch drag or a random AI throw. Once the thrown
 * puck has barely moved for over 100 frames, the turn ends: the shared game controls are told to
 * move on, control passes to the opponent in multiplayer, commentary may be spawned and the puck
 * may be destroyed. The puck's position is written to
 * network_game_controls.location_of_puck[slider_counter] every locally controlled frame, and
 * ApplicationModel.wait_for_screen_message pauses all of this while a message shows.
 */
using UnityEngine;
using System; 

public class Cross_Slider_Controller : MonoBehaviour {

	/// <summary>
	/// Sets the AI force spread: start_range = 20 + opponent_level * 25, so level 5 gives 145.
	/// </summary>
	public int opponent_level = 5;
	/// <summary>
	/// Drag samples count only when the touch lies below half of this height.
	/// </summary>
	private float screen_height;
	/// <summary>
	/// When true the puck starts at challenge_x/challenge_z, is inactive, and Print_Comment spawns
	/// nothing.
	/// </summary>
	public bool challenge_mode = false; 
	public float challenge_x;
	public float challenge_z;
	/// <summary>
	/// Holds Time.time at each drag sample, then on release becomes the seconds since the last
	/// sample.
	/// </summary>
	public float puck_throw_timer = 0f;
	public int bounce_score = 0;

	/// <summary>
	/// Mode flags are tested as else-if chains in Start, Update and Touch_Input, so at most one
	/// mode's settings apply.
	/// </summary>
	public bool cross_game = false;
	public bool demolition_game = false;
	public bool shuffle_game = false;
	public bool angle_game = false;
	public bool bounce_game = false;
	/// <summary>
	/// True when this puck only mirrors the position the remote player sends.
	/// </summary>
	private bool puppet_mode = false;
	public bool single_player = false;
	/// <summary>
	/// Index of this puck in the shared location arrays of the game controls.
	/// </summary>
	public int slider_counter;
	public int start_location = 0;
	/// <summary>
	/// Set elsewhere; on the next active frame the puck snaps to throw_locations[current_location]
	/// and a camera turn is queued.
	/// </summary>
	public bool move_location = false;
	/// <summary>
	/// Throw side 0 to 3; it chooses the throw point, the launch rectangle and the axis along which
	/// the puck is thrown.
	/// </summary>
	public int current_location;
	private Vector3[] throw_locations;
	private Rigidbody rb;
	public Network_Sync_Control network_sync;
	public bool network_mode = false;
	/// <summary>
	/// Stays at -1 until a throw sets it to 0, then counts seconds of flight.
	/// </summary>
	private float puck_timer = -1;
	public int current_player_id;
	public int my_player_number;
	/// <summary>
	/// Ranking value for this puck; 7777777 is used when a non-cross puck is outside zones 1 to 3.
	/// </summary>
	public float current_distance;

	public bool cross_score_5 = false;
	public bool cross_score_4 = false;
	public bool cross_score_3 = false;
	public bool cross_score_2 = false;
	public bool cross_score_1 = false;
	public bool cross_score_0 = false;
	/// <summary>
	/// If still set when the puck comes to rest, the puck is destroyed.
	/// </summary>
	public bool no_score_zone = false;
	public bool out_of_play = false;
	private Cross_Camera_Control camera_control;

	/// <summary>
	/// Height at the end of the last frame, used by LateUpdate to stop the puck rising.
	/// </summary>
	private float old_y;
	/// <summary>
	/// Becomes true once the puck is thrown; it blocks further input and allows rest detection.
	/// </summary>
	private bool already_moved = false;
	/// <summary>
	/// True while this puck is the one being thrown.
	/// </summary>
	public bool active_counter = true;
	public bool network_active_counter = true;
	private MeshCollider mesh_col;
	public Cross_Game_Controls game_controls;
	public Cross_Game_Controls network_game_controls;
	private Vector3 old_pos;
	/// <summary>
	/// Consecutive frames the puck stayed within 0.025 of old_pos; over 100 ends the turn.
	/// </summary>
	public int stop_counter = 0;
	/// <summary>
	/// Forces a single AI throw; AI_Throw clears it.
	/// </summary>
	public bool debug_throw = false;
	private float vertical_position = .849910f;
	public bool arrow_control = true;
	private float speed = 25500.0f;
	/// <summary>
	/// Keeps the end-of-turn block from running twice.
	/// </summary>
	private bool counter_finished = false;
	private bool	replace_counter = false;	//If we go over edge and need to replace puck. 
	public float replace_start;
	public float replace_index;
	/// <summary>
	/// Kept between frames so each new drag sample can be compared with the one before.
	/// </summary>
	private RaycastHit hit;
	private int old_location;

	private string debug_messages = "";

	/// <summary>
	/// Origin corners of the launch rectangles, in x and z, at the puck's starting height.
	/// </summary>
	private Vector3 corner0;
	private Vector3 corner1;
	private Vector3 corner2;
	private Vector3 corner3;
	/// <summary>
	/// Size of a launch rectangle; for sides 1 and 3 the two values swap so the rectangle lies
	/// along the other axis.
	/// </summary>
	private float run_width;
	private float run_depth; 

	public bool moving_counter;
	public bool throw_counter;
	private Vector3 begin_shot;
	private Vector3 end_shot;
	private float time_begin;
	private float time_end;
	/// <summary>
	/// Hit point of the previous drag sample; comparing it with hit shows whether the finger moved
	/// toward the throw or away from it.
	/// </summary>
	private Vector3 previous_hit = new Vector3 (100000, 10000, 100000);

	/// <summary>
	/// Queues a camera turn, which Update performs while the puck is active.
	/// </summary>
	private bool rotate_my_camera = false;

	void Start () {

		screen_height = Screen.height;	
		rb = this.gameObject.GetComponent<Rigidbody> ();

		// Four slots for the cross sides; the other modes fill only slot 0, so slots 1 to 3 stay
		// Vector3.zero.
		throw_locations = new Vector3[4];
		if (cross_game) {
			corner0 = new Vector3 (38.474f, transform.position.y, -6.9971f);
			corner1 = new Vector3 (48.055f, transform.position.y, 2.2746f);
			corner2 = new Vector3 (38.476f, transform.position.y, 11.823f);
			corner3 = new Vector3 (29.239f, transform.position.y, 2.2718f);

			run_width = 0.96500015f;
			run_depth = 0.6279831f;

			// Each throw point is the centre of its launch rectangle: for side 0, x = 38.474 +
			// 0.965 / 2 ≈ 38.957 and z = -6.9971 + 0.628 / 2 ≈ -6.683.
			throw_locations [0] = new Vector3 (corner0.x + run_width / 2, vertical_position, corner0.z + run_depth / 2);
			// Sides 1 and 3 use depth along x and width along z to match their turned rectangles.
			throw_locations [1] = new Vector3 (corner1.x + run_depth / 2, vertical_position, corner1.z + run_width / 2);
			throw_locations [2] = new Vector3 (corner2.x + run_width / 2, vertical_position, corner2.z + run_depth / 2);
			throw_locations [3] = new Vector3 (corner3.x + run_depth / 2, vertical_position, corner3.z + run_width / 2);

		} else if (shuffle_game) {

			corner0 = new Vector3 (38.32497f, transform.position.y, -6.8516f);
			run_width = 1.4060593f;
			run_depth = 2.8906002f;

			// Shuffle starts the puck a seventh of the run depth in: z ≈ -6.8516 + 2.8906 / 7 ≈
			// -6.439.
			throw_locations [0] = new Vector3 (corner0.x + run_width / 2, vertical_position, corner0.z + run_depth / 7);

		} else if (angle_game) {

			corner0 = new Vector3 (38.87103f, transform.position.y, -7.0781f);
			run_width = 0.8679924f;
			run_depth = 	0.8298001f;

			// The angle game uses a fixed start point instead of a rectangle centre.
			throw_locations [0] = new Vector3 (38.990f, vertical_position, -6.886772f);

		} else if (bounce_game) {

			corner0 = new Vector3 (38.263f, transform.position.y, -6.8516f);
			run_width = 1.5239983f;
			run_depth = 2.8906002f;

			throw_locations [0] = new Vector3 (corner0.x + run_width / 2, vertical_position, corner0.z + run_depth / 7);

		}

		current_location = 0;

		// Outside challenge mode, in a networked game the puck becomes a puppet unless it is this
		// player's turn.
		if (!challenge_mode) {
			transform.position = throw_locations [0];
			active_counter = true;
			if (network_mode && current_player_id != my_player_number) {
				puppet_mode = true;

			} else {	
				puppet_mode = false;
				// Publishes the start position so the shared array holds this puck's place from
				// the first frame.
				network_game_controls.location_of_puck [slider_counter] = transform.position;

			}
		} else {
			// Challenge pucks start at the given x and z and are left inactive.
			transform.position = new Vector3 (challenge_x, vertical_position, challenge_z);
			active_counter = false;
			puppet_mode = false;


		}

		cross_score_5 = false;
		cross_score_4 = false;
		cross_score_3 = false;
		cross_score_2 = false;
		cross_score_1 = false;
		no_score_zone = false;
		out_of_play = false; 

		hit = new RaycastHit ();

		// Finds the camera controller by the object name "Main Camera".
		camera_control = GameObject.Find ("Main Camera").GetComponent<Cross_Camera_Control> (); 

		camera_control.new_location = false;
		camera_control.camera_direction = 0;
		camera_control.track_motion = false;
		camera_control.move_camera= false;
		camera_control.camera_moving= false;
		// The camera is given game type 0 for the angle layout and 1 for every other layout.
		if (angle_game) {
			camera_control.game_type = 0;
		} else {
			camera_control.game_type = 1;
		}
		// Turns the camera to face side current_location, which is 0 at this point.
		if (camera_control != null){
			camera_control.new_location = true;
			camera_control.camera_direction = current_location;

		}

		mesh_col = gameObject.GetComponent<MeshCollider>();

		// Sets the baselines for the height clamp in LateUpdate and for rest detection.
		old_y = transform.position.y;
		already_moved = false; 
		old_pos = transform.position;
		old_location = current_location;
		stop_counter = 0;

		previous_hit = new Vector3 (100000, 10000, 100000);
		debug_messages = "";

		camera_control.move_camera= false;
		camera_control.end_of_round_reset = false;

		camera_control.track_motion = false;
	}

	// Update is called once per frame
	void Update () {

		// Carries out a queued camera turn; once a turn ends camera_control is null, so this is
		// skipped from then on.
		if ((camera_control != null) && rotate_my_camera && active_counter) {
			rotate_my_camera = false;
			camera_control.new_location = true;
			camera_control.camera_direction = current_location;
		}
		// Falling below height 0.75 marks the puck out of play, and it stays marked.
		if (!out_of_play) {
			if (transform.position.y < 0.75f) {
				out_of_play = true; 
			}
		}
		// The flight timer only runs after a throw has set it to 0.
		if (puck_timer >= 0) {
			puck_timer = puck_timer + Time.deltaTime;
		}



		// Cross ranks by straight-line distance to the target centre.
		if (cross_game) {
			current_distance = Mathf.Abs (Vector3.Distance (transform.position, network_game_controls.target_centre));

		} else if (shuffle_game) {
			// Shuffle ranks by 8 - z only inside zones 1 to 3, so a puck further along +z gets a
			// smaller value; outside them it gets the fixed large value.
			if (cross_score_1 || cross_score_2 || cross_score_3) {

				current_distance = (8 - transform.position.z);

			} else {

				current_distance = 7777777;
			}

		} else if (angle_game) {
			if (cross_score_1 || cross_score_2 || cross_score_3) {

				// The angle game ranks by the x coordinate, again only inside zones 1 to 3.
				current_distance = (transform.position.x);

			} else {

				current_distance = 7777777;
			}
		} else if (bounce_game) {
			if (cross_score_1 || cross_score_2 || cross_score_3) {

				current_distance = (8 - transform.position.z);

			} else {

				current_distance = 7777777;
			}
		}



		//Ready to begin calculations for throwing of the puck. 


	
		if (!single_player) { 
			// The remote side asked for this puck to be removed; the flag is consumed here.
			if (network_sync.delete_puck) {
				network_sync.delete_puck = false;
				
				Destroy (this.gameObject);
			}
			
			// A message from the remote side spawns clapping commentary and sets the wait flag,
			// which pauses the block below.
			if (network_sync.display_message) {
				network_sync.display_message = false;
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "ModerateClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = -1;		

				ApplicationModel.wait_for_screen_message = true; 
				
			}
			
		}

		// Puppet updates, input and rest detection are all skipped while a screen message is
		// pending.
		if (!ApplicationModel.wait_for_screen_message) {		

			if (!single_player) {


				// An inactive puck follows whichever player network_sync says is throwing.
				if (!active_counter) {


					if (my_player_number != network_sync.current_throwing_player) {
						puppet_mode = true;
					} else {
						puppet_mode = false;
					}
				}
		
			}

			//This is the first and important test. 
			if (puppet_mode) {
				// Vector3.zero is read as "no remote position yet", so the puck stays where it is.
				if (network_game_controls.remote_location_of_puck [slider_counter] != Vector3.zero) {
					Debug.Log ("Moving here");
					transform.position = network_game_controls.remote_location_of_puck [slider_counter];
				}


				// Adopts the remote player's throw side and turns the camera to match it.
				if (network_sync.new_camera_angle) {
					Debug.Log ("Setting current");
					current_location = network_sync.new_camera_angle_position;
					if (camera_control != null){
						camera_control.new_location = true;
						camera_control.camera_direction = current_location;
					}

				}
				



			}  else {
				if (active_counter) { 

					// Applies a side change requested from outside before the throw, and defers
					// the camera turn to the next frame.
					if (move_location) {
						//Location has moved, so we realign the starting position.
						move_location = false;
						rotate_my_camera = true;

						transform.position = throw_locations [current_location];
					}


					// After 15 seconds of flight the body is stopped each frame, so rest detection
					// can end the turn.
					if (puck_timer > 15f) {
						gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;	

					}


					// old_pos only moves when the puck moves 0.025 or more from it, so slow creep
					// that adds up to 0.025 also resets the count.
					if (Mathf.Abs (Vector3.Distance (old_pos, transform.position)) < 0.025f && already_moved && !counter_finished) {

						stop_counter = stop_counter + 1;

						if (stop_counter > 100) {

							// Tells the shared controls to bring on the next puck.
							network_game_controls.next_slider = true;

							// Update may have marked a fallen puck out of play already; it still
							// gets the fail sound here.
							if (transform.position.y < 0.75f) {
								out_of_play = true; 
								GameObject play_sound = (GameObject)Instantiate (Resources.Load ("Play_My_Sound"));
								play_sound.GetComponent<Play_My_Sound> ().sound_name = "Fail1";
							}
							// Returns the UI to the player and marks this puck finished so the
							// block cannot run again.
							ApplicationModel.hide_buttons = false;
							active_counter = false;

							counter_finished = true;
							camera_control.track_motion = false;

							

							// Drops the camera reference so this puck no longer drives the camera;
							// the later camera uses are guarded by null checks or by
							// active_counter.
							camera_control = null;



							already_moved = true;



							ApplicationModel.wait_for_screen_message = true;
							//Avoids 2 screen messages at the same time.
							ApplicationModel.wait_for_screen_message = false;
							// Commentary is spawned only when post_puck_messages is enabled.
							if (ApplicationModel.post_puck_messages) {
								Print_Comment ();
							}
							network_game_controls.next_slider = true;
							network_game_controls.new_throw = true; 
									
							// In multiplayer, this side gives up control and hands the turn to the
							// opponent.
							if (!single_player) {
								network_sync.accept_control = false;
								network_sync.Send_Control_To_Opponent ();
							}
							// A resting puck is removed if it lies in the no-score zone, always in
							// demolition, and in the angle game when x is past 36.786.
							if (this.no_score_zone) {
								Destroy (this.gameObject);
							} else if (this.demolition_game) {
								
								Destroy (this.gameObject);
								
							} else if (this.angle_game) {
								if (this.transform.position.x > 36.786f) {
									Destroy (this.gameObject);
								}
							}
							




						}
					} else {
						// The puck moved, so the count restarts and the new position becomes the
						// reference.
						stop_counter = 0;
						old_pos = transform.position;



					}
					// Before the throw, the AI throws when it is player 2's turn in single player
					// and this puck belongs to player 2, or when debug_throw is set; otherwise
					// touch input is read unless a sense menu is open.
					if (!already_moved) {

						if (((single_player) && (current_player_id == 2) && (this.my_player_number == 2)) || debug_throw) {
							AI_Throw ();
							camera_control.track_motion = true;
							already_moved = true;
							counter_finished = false;
						} else {
							if (network_game_controls.sense_menu == null) { 
								Touch_Input ();

							}
						}
					}
	
				}

				// Publishes the position every locally controlled frame, even after the turn has
				// ended.
				network_game_controls.location_of_puck [slider_counter] = transform.position;


			}
	
		}

		
	}


	/// <summary>
	/// Hitting an object whose name contains "Back" or "Sides" sets drag to 1000, which quickly
	/// stops the puck.
	/// </summary>
	void OnCollisionEnter(Collision col){


		if (col.gameObject.name.Contains("Back")) {
			gameObject.GetComponent<Rigidbody>().drag = 1000;

		}  else if (col.gameObject.name.Contains("Sides")) {
			
			gameObject.GetComponent<Rigidbody>().drag = 1000;
		}
		
	}

	


	/// <summary>
	/// Stops the puck rising more than 0.01 in a frame: from 0.85 to 0.87 snaps back to 0.85, while
	/// 0.855 is kept and becomes the new baseline.
	/// </summary>
	void LateUpdate(){

		if (transform.position.y > old_y + 0.01f) {
			transform.position = new Vector3(transform.position.x, old_y, transform.position.z);
		}
		
		old_y = transform.position.y;
	}

	/// <summary>
	/// Turns a touch drag into a drag of the puck inside its launch rectangle and, on release, into
	/// a throw whose force comes from the speed of the final forward stroke.
	/// </summary>
	private void Touch_Input(){



		
		// Stays at -1000 when the release does not move toward the throw, so the 0.25 distance
		// test then fails.
		float mouse_distance = -1000;

		if (active_counter) {
			if (!already_moved) {
				if (!network_game_controls.arrow_movement)
				{
					debug_messages = "                  ";
					foreach (Touch touch in Input.touches) {
					
						Vector3 onScreen = touch.position;

						if (touch.phase == TouchPhase.Began) {

							moving_counter = true;
							begin_shot = transform.position;
							camera_control.move_camera= false;; 
							time_begin = Time.time;

						}
						// Touch positions start at the bottom of the screen, so only drags in the
						// lower half are used.
						if (touch.phase == TouchPhase.Moved && onScreen.y < screen_height / 2) {

							previous_hit = hit.point;

							puck_throw_timer = Time.time;
							Ray ray = Camera.main.ScreenPointToRay (onScreen);

							// The ray only hits objects on layer 10.
							int layerMask = 1 << 10;
							Physics.Raycast (ray, out hit, 100f, layerMask);
							// A sample that moves back from the throw direction restarts the
							// stroke: for side 0, which throws toward +z, a sample with a smaller
							// z resets begin_shot and time_begin, so only the last forward stroke
							// is timed.
							switch (current_location) {
								case 0:

								if (previous_hit.z > hit.point.z) {
									begin_shot = hit.point;
									time_begin = Time.time;
								}
									break;

								case 1:
								if (previous_hit.x < hit.point.x) {
									begin_shot = hit.point;
									time_begin = Time.time;
								}

									break;

								case 2:
								if (previous_hit.z < hit.point.z) {
									begin_shot = hit.point;
									time_begin = Time.time;
								}
									break;

								case 3:
								if (previous_hit.x > hit.point.x) {
									begin_shot = hit.point;
									time_begin = Time.time;
								}
									break;
							}
							float posx = -999999f;
							float posz = -999999f;

							Rect rect_corner;

							rect_corner = new Rect ();

							// Each side checks the hit point against its own rectangle, whose x
							// and y are the corner's x and z.
							switch (current_location) {
								case 0:

								posx = hit.point.x;
								posz = hit.point.z;
									
								rect_corner = new Rect (corner0.x, corner0.z, run_width, run_depth);
								
								

									break;

								case 1:


								posx = hit.point.x;
								posz = hit.point.z;
								rect_corner = new Rect (corner1.x, corner1.z, run_depth, run_width);
									break;

								case 2:


								posx = hit.point.x;
								posz = hit.point.z;
								
									rect_corner = new Rect (corner2.x, corner2.z, run_width, run_depth);
									
									break;

								case 3:
								posx = hit.point.x;
								posz = hit.point.z;
								
									rect_corner = new Rect (corner3.x, corner3.z, run_depth, run_width);
									break;
							}
							// The puck follows the finger only inside the rectangle, keeps its
							// height, and the move is sent to the peer.
							if (rect_corner.Contains(new Vector2(posx, posz))){
								transform.position = new Vector3 (hit.point.x, transform.position.y, hit.point.z);
								camera_control.move_camera= false;;
								if (!single_player) {
									network_sync.Send_Movement (current_location, transform.position);

								}
							}
	






						}

						if (touch.phase == TouchPhase.Ended) {
							time_end = Time.time;
							puck_throw_timer = Time.time - puck_throw_timer;

							moving_counter = false;
							end_shot = transform.position;


							Vector3 direction = Vector3.zero;
							bool valid_shot = false; 

							// The shot is valid only if the last sample moved toward the side's
							// throw direction; mouse_distance is how far the stroke went along
							// that axis.
							switch (current_location) {

							case 0:
								if (hit.point.z > previous_hit.z) {
									direction = end_shot - begin_shot;
									mouse_distance = end_shot.z - begin_shot.z;
									valid_shot = true;
								}
									break;
								
							case 1:
								if ( hit.point.x < previous_hit.x) {
									direction = end_shot - begin_shot;
									mouse_distance = begin_shot.x  - end_shot.x;
									valid_shot = true;
								}
									break;
								
							case 2:
								if (hit.point.z < previous_hit.z) {
									direction = end_shot - begin_shot;
									mouse_distance = begin_shot.z - end_shot.z;
									valid_shot = true;
								}
									break;
								
							case 3:
								if (hit.point.x > previous_hit.x) {
									
									direction = end_shot - begin_shot;
									mouse_distance = end_shot.x - begin_shot.x;
									valid_shot = true;
								}
									break;
							}

									



							// Raw speed is the world distance of the stroke divided by its
							// seconds.
							float new_move_distance = Mathf.Abs (Vector3.Distance (end_shot, begin_shot));
							
							float time_distance = time_end - time_begin;
							
							 speed = new_move_distance / time_distance; 


							// Defaults that each mode replaces with its own range, penalty and
							// sensitivity.
							float lower_limit = 200; 
								float upper_limit = 700; 
								float initial_penalty = 70f; 
								float max_penalty = 300f;
								float pre_penalty_speed = 0;
								float multiplier = 1; 
								
								if (shuffle_game){
								lower_limit = 200; 
								upper_limit = 700; 
								initial_penalty = 0f; 
								max_penalty = 200f;
								multiplier = ApplicationModel.shuffle_sensitivity;
							} else if (cross_game) {
								lower_limit = 200; 
								upper_limit = 1500; 
								initial_penalty = 0f; 
								max_penalty = 300f;
								multiplier = ApplicationModel.cross_sensitivity;
							} else if (angle_game) {
								lower_limit = 100; 
								upper_limit = 1500; 
								initial_penalty = 0f; 
								max_penalty = 100f;
								multiplier = ApplicationModel.angle_sensitivity;
							} else if (bounce_game) {
								lower_limit = 200; 
								upper_limit = 700; 
								initial_penalty = 0f; 
								max_penalty = 300f;
								multiplier = ApplicationModel.shuffle_sensitivity;
							}
					
								// Mathf.Lerp clamps the fraction to between 0 and 1: in cross with
								// multiplier 1, a raw speed of 150 gives 150 / 300 = 0.5 and speed
								// 200 + 0.5 × 1300 = 850; if the result is not positive, the raw
								// speed is used.
								pre_penalty_speed = speed - initial_penalty;
								
								if (pre_penalty_speed > 0) {
									
									pre_penalty_speed *= multiplier;
								
									float fraction = pre_penalty_speed / max_penalty;
									
									speed = Mathf.Lerp (lower_limit, upper_limit, fraction);
								
								} else {
									pre_penalty_speed = 0; 
								}
								
								// A throw needs speed over 130, a valid direction and a stroke
								// longer than 0.25.
								if ((speed > 130 && valid_shot) && (mouse_distance > 0.25)) {

								// The stroke direction scaled to the speed is applied once as a
								// force, and the flight timer starts.
								direction = direction.normalized * speed;
								camera_control.camera_moving = false; 
								gameObject.GetComponent<Rigidbody>().AddForce(direction);
								puck_timer = 0; 
								network_game_controls.arrows_control.display_buttons = false;
								if (network_mode) {
									network_sync.Send_Camera_Change (current_location);
								}
	
								camera_control.track_motion = true;
								already_moved = true;
							} else {
								// A rejected stroke leaves the puck in place for another try, lets
								// the camera move, and syncs the position.
								camera_control.move_camera= true;;
								if (!single_player) {
									network_sync.Send_Movement (current_location, transform.position);

								}
							}
						}

						            
					} //end of touch.count 
				}
			}
		}
		
		old_location = current_location;
		
	}


	/// <summary>
	/// Throws at a random point and force for single player or debug, with a spread that widens as
	/// opponent_level rises.
	/// </summary>
	void AI_Throw () {

		if (debug_throw || single_player) {

			float start_range = 20 + (opponent_level * 25);
			network_game_controls.arrows_control.display_buttons = false;
			debug_throw = false;

			float very_random;	

			float random_position = UnityEngine.Random.Range (0f, run_width);


			if (shuffle_game) {
				current_location = 0;
				// At level 5 shuffle draws a force from 337 to 536.25; cross draws from 285 to
				// 499.
				very_random = UnityEngine.Random.Range (482 - start_range, 500 + (start_range / 4));
			} else if (bounce_game) {
				current_location = 0;
				very_random = UnityEngine.Random.Range (1082 - start_range, 1100 + (start_range / 4));
			} else if (angle_game) {
				current_location = 0;
				very_random = UnityEngine.Random.Range (510 - start_range, 540 + (start_range / 4));
			} else {
				// The integer Random.Range excludes its upper bound, so the side is 0 to 3.
				current_location = UnityEngine.Random.Range (0, 4);
				very_random = UnityEngine.Random.Range (430 - start_range, 470 + (start_range / 5));
			}

			transform.position = throw_locations [current_location];

			camera_control.new_location = true;
			camera_control.camera_direction = current_location;

			// Puts the puck at a random point along the edge of the side's rectangle that starts
			// at its corner.
			switch (current_location) {
			case 0:			
				transform.position = new Vector3 (corner0.x + random_position, transform.position.y, corner0.z);
				
				break;
			case 1:
				transform.position = new Vector3 (corner1.x, transform.position.y, corner1.z + random_position);
				break;
			case 2:
				transform.position = new Vector3 (corner2.x + random_position, transform.position.y, corner2.z);
				break;
			case 3:
				transform.position = new Vector3 (corner3.x, transform.position.y, corner3.z + random_position);
				break;
			}

			Vector3 throw_force = Vector3.zero; 
			
			// Pushes along each side's throw axis: +z, -x, -z, +x for sides 0 to 3.
			switch (current_location) {
			case 0:
				
				throw_force = new Vector3 (0, 0, very_random);
				break;
			case 1:
				throw_force = new Vector3 (very_random * -1, 0, 0);
				break;
			case 2:
				
				throw_force = new Vector3 (0, 0, -1f * very_random);
				break;
			case 3:
				throw_force = new Vector3 (very_random, 0, 0);
				break;
			}
			
			
			
			gameObject.GetComponent<Rigidbody>().AddForce(throw_force);
			puck_timer = 0; 
			already_moved = true;


			camera_control.track_motion = true;
			if (network_mode)
				network_sync.Send_Camera_Change (current_location);

		}

	}

	/// <summary>
	/// Spawns commentary for the first matching zone, checking higher zones first so a puck in
	/// overlapping zones gets the best result; in multiplayer the opponent is told to show a
	/// message too.
	/// </summary>
	void Print_Comment () {

		if (!challenge_mode) {
			if (cross_score_5 && cross_game) {
				
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "ModerateClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 1;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
				
			} else if (cross_score_4 && cross_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "LowClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 2;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
				
			} else if (cross_score_3 && cross_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "LowClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 3;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
			}
			
			else if (cross_score_5 && cross_score_4 && shuffle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "ModerateClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 7;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
				
			} else if (cross_score_4 && shuffle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "ModerateClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 6;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
				
			} else if (cross_score_3 && shuffle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "ModerateClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 1;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
			} else if (cross_score_2 && shuffle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "LowClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 2;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
			} else if (cross_score_1 && shuffle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "LowClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 3;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
			} else if (cross_score_3 && angle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "ModerateClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 1;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
				
			} else if (cross_score_2 && angle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "LowClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 2;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
			} else if (cross_score_1 && angle_game) {
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "LowClapping";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 3;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
			}else {
				// Anything else, including every bounce-game result, gets level 5 with "NONE".
				GameObject comment_block = (GameObject)Instantiate (Resources.Load ("GUI/Produce_Comment"));
				comment_block.GetComponent<Add_Commentary> ().filename = "NONE";
				comment_block.GetComponent<Add_Commentary> ().comment_level = 5;
				
				if (!single_player) {
					network_sync.Display_Throw_Message ();
					
				}
				
			}
		}
	}
}
