/*
 * Drives one sliding counter on the board. The player drags it by touch inside a small start area,
 * and on release a fast forward drag becomes a physics force, while a slow or backward drag slides
 * it back to the start line. Update then watches for the counter to come to rest. After more than
 * 100 still frames it hands play on by setting next_slider on the local or network game
 * controller, and stops its own processing. In network mode a shot thrown here is sent through
 * Network_Sync_Control, and on another player's turn the counter replays the accepted position and
 * force.
 */
using UnityEngine;
using System;

public class Slider_Controller : MonoBehaviour {
	public Network_Sync_Control network_sync;
	public bool network_mode;
	public int player_id; // For network mode
	public int my_player_number; // For network mode

	Camera_Controller camera_control;
	public float current_distance;
	float old_y;
	float start_x,start_y, start_z;
	bool already_moved;
	public bool active_counter = true;
	public bool network_active_counter = true;
	float speed = 25500;
	public bool zone1,zone2,zone3,out_of_play;
	MeshCollider mesh_col;	
	public Game_Controller game_controls;
	public Network_Game_Controls network_game_controls;
	Vector3 old_pos;
	/// <summary>
	/// Counts consecutive Update frames in which the counter stayed within 0.01 units of old_pos
	/// after it had moved.
	/// </summary>
	public int stop_counter;
	
	public bool debug_throw;
	bool counter_finished;
	/// <summary>
	/// replace_counter, replace_start and replace_index drive the slide back to start_z after a
	/// drag that was not a throw, with replace_index running from 0 to 1 as the lerp fraction.
	/// </summary>
	bool replace_counter;
	public float replace_start;
	public float replace_index;
	
	String debug_messages = String.Empty;
	
	
	// Use this for initialization
	void Start () {
		zone1 = false;
		zone2 = false;
		zone3 = false;
		out_of_play = false;
		hit = new RaycastHit ();
		start_x = 0;
		// The counter starts centred on x at this height and z, and start_z is also the line it
		// slides back to and the origin for current_distance.
		start_y = 1.6339f;
		start_z = 1.4f;
		Vector3 center = gameObject.GetComponent<Rigidbody>().centerOfMass;
		Debug.Log(center.ToString());
		transform.position = new  Vector3 (start_x,start_y,start_z);
		camera_control = GameObject.Find("Main Camera").GetComponent<Camera_Controller>();
		
		mesh_col = gameObject.GetComponent<MeshCollider>();

		old_y = transform.position.y;
		
		active_counter = true;
		already_moved = false;
		
		old_pos = transform.position;
		
		stop_counter = 0;
		
		
		// Set far beyond the board so it holds no real touch point until the first Moved touch
		// overwrites it.
		previous_hit = new Vector3(100000,10000,100000);
		
		// Lets the camera move freely until a touch starts dragging the counter.
		camera_control.move_camera = true;
	}
	
	
	public bool moving_counter;
	public bool throw_counter;
	Vector3 begin_shot;
	Vector3 end_shot;
	float time_begin;
	float time_end;
	RaycastHit hit;
	Vector3 previous_hit;
	String messages;
	
	// Update is called once per frame
	void Update () {
		
		
		// Inspector switch for a test throw. It clears itself so it fires once, pushes the counter
		// along z with a random whole-number force from 100 up to but not including 200, and marks
		// it moved so the stop count can begin.
		if (debug_throw)
		{
			debug_throw = false;
			float power = UnityEngine.Random.Range (100,200);
			gameObject.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 0, power));
			already_moved = true;
			camera_control.track_motion = true;
			debug_messages = debug_messages + "\nThrowing";
			if (network_mode) {
				debug_messages = debug_messages + "\nSent shot";
				network_sync.Send_Shot(transform.position,new Vector3(0, 0, power),0);
			}
		}
		
		// Find out how far we have moved along the Z axis
		current_distance = transform.position.z-start_z;
		
		if (active_counter)
		{
			// Another player's counter: no touch input is read, and it only replays a shot the
			// network layer has accepted.
			if (network_mode && player_id != my_player_number)
			{
				debug_messages = "Network game. Waiting";
				if (network_sync.accepted_shot)
				{
					debug_messages = "Network game. Remote throw";
					moving_counter = false;
					gameObject.transform.position = network_sync.accepted_location;
					gameObject.GetComponent<Rigidbody>().AddForce(network_sync.accepted_power);
					camera_control.track_motion = true;
					already_moved = true;
					// The accepted shot is cleared straight after use so the same force is not
					// applied again on the next frame.
					network_sync.accepted_shot = false;
					network_sync.accepted_power = new Vector3(0,0,0);
					network_sync.accepted_location = new Vector3(0,0,0);
					counter_finished = false;
				}
				// Idle, so count down to handing over play
				if (Mathf.Abs(Vector3.Distance(old_pos,transform.position)) < 0.01f && already_moved &&
					!counter_finished)
				{
				Debug.Log ("Check stop");
				stop_counter ++;
					// More than 100 still frames means the counter is at rest. Play passes on,
					// active_counter stops this branch, and a counter still short of z 2.1 (0.7
					// past start_z) is removed from the board.
					if (stop_counter > 100)
					{
						if (network_mode)
						{
							network_game_controls.next_slider = true;
						}
						else
						{
							game_controls.next_slider = true;
						}
						active_counter = false;
						counter_finished = true;
						
						camera_control.track_motion = false;
						
						camera_control = null;
						
						already_moved = true;
						if (transform.position.z < 2.1f)
						{
							Destroy (gameObject);
						}
						
					}
				}
				else
				{
					// Any movement resets the count and rebases old_pos, so the 100 still frames
					// must be consecutive.
					stop_counter = 0;
					old_pos = transform.position;
				}
			}
			else // Local or solo game mode
			{
				// Idle, so count down to handing over play
				if (Mathf.Abs(Vector3.Distance(old_pos,transform.position)) < 0.01f && already_moved &&
					!counter_finished)
				{
					stop_counter ++;
					if (stop_counter > 100)
					{
						if (network_mode)
						{
							network_game_controls.next_slider = true;
						}
						else
						{
							game_controls.next_slider = true;
						}
						active_counter = false;
						counter_finished = true;
						
						camera_control.track_motion = false;
						
						camera_control = null;
						
						already_moved = true;
						
						if (network_mode)
						{
							// Clears any pending network shot so it cannot be picked up later as a
							// remote throw.
							network_sync.accepted_shot = false;
							network_sync.accepted_power = new Vector3(0,0,0);
							network_sync.accepted_location = new Vector3(0,0,0);
						}
						
						if (transform.position.z < 2.1f)
						{
							Destroy (gameObject);
						}
						
					}
				}
				else
				{
					stop_counter = 0;
					old_pos = transform.position;
				}
		
				// If user is controlling, then process all the touches until we let go
				// at some point
				if (active_counter && !already_moved) 
				{
					// Handle native touch events
					foreach (Touch touch in Input.touches) 
					{
						if (touch.phase == TouchPhase.Began) 
						{
							moving_counter = true;
							messages = "Begin";
							// begin_shot and time_begin record where and when the drag started,
							// for the speed worked out on release.
							begin_shot = transform.position;
							camera_control.move_camera = false;
							time_begin = Time.time;
						}
						if (touch.phase == TouchPhase.Moved) 
						{
							
							// Holds the hit point of the move before, so the release can tell
							// whether the finger ended moving back towards the player.
							previous_hit = hit.point;// Store it to check if we are going away at the end
							
							// Work out what we have hit
							Vector3 touch_pos = touch.position;
							Ray ray = Camera.main.ScreenPointToRay (touch_pos);	
							Physics.Raycast( ray, out hit, 100f);
							
							// The counter follows the finger only while the ray hits inside z 1.2
							// to 2.0 and x -0.24 to 0.24. Touches outside leave it where it was,
							// and time_end is updated only for in-bounds moves.
							if (hit.point.z < 2.0f)
							{
								if (hit.point.z > 1.2f)
								{
									if (hit.point.x > -0.24f)
									{
										if (hit.point.x < 0.24f)
										{
											transform.position = new  Vector3 (hit.point.x,
											                                   transform.position.y,hit.point.z);
											camera_control.move_camera = false;
											messages = "Move";
											time_end = Time.time;
										}
									}
								}
							}
							
						}
						else if ((touch.phase == TouchPhase.Ended))
						{
							moving_counter = false;
							messages = "End";
							end_shot = transform.position;
							
							float distance = end_shot.z-begin_shot.z;// How far forward did we go?
							float time_moving = time_end-time_begin;// How long did that take?
							float multiplier = 100f;// Convert it into a speed
							float dist_move = Vector3.Distance(end_shot,begin_shot); // In units
							
							// Speed is 100 plus the average drag speed in units per second times
							// 100. For example, a 0.3 unit drag over 0.2 seconds gives 100 + 1.5 ×
							// 100 = 250.
							speed = 100f + (dist_move/time_moving)*multiplier;
							messages = messages + "\n Speed " + speed.ToString();
							messages = messages + "\n Distance " + distance.ToString();
							
							Vector3 throw_vector = end_shot-begin_shot;
							messages = messages + "\n Hit " + hit.point.ToString();
							messages = messages + "\n PHit " + previous_hit.ToString() + "\n";
							
							bool thrown = false;
							// A throw needs a speed over 150, a net forward drag, and a last move
							// that did not come back towards the player. The force keeps the drag
							// direction, and its length is set to speed.
							if (speed > 150 && distance > 0)
							{
								if (hit.point.z >= previous_hit.z)
								{
									throw_vector = throw_vector.normalized*speed;
									messages = messages + " Thrown " + speed.ToString();
									gameObject.GetComponent<Rigidbody>().AddForce(throw_vector);
									debug_messages = debug_messages + "\nThrowing";
									
									if (network_mode)
									{
										debug_messages = debug_messages + "\nSent shot";
										network_sync.Send_Shot(transform.position,throw_vector,0);
									}
									
									camera_control.track_motion = true;
									already_moved = true;
									thrown = true;
								}
							}
							if (!thrown)
							{
								messages = messages + " Dragged ";
								camera_control.move_camera = true;
								// Only a counter left off the start line gets the slide back.
								if (transform.position.z != start_z)
								{
									replace_counter = true;
									replace_start = transform.position.z;
									replace_index = 0;
								}
							}
							messages = messages + "\n" + speed.ToString();
						}
					}
				}
		
				// Slide back if we did not throw
				if (replace_counter)
				{
					// At a rate of 2 per second the slide back takes half a second. After 0.25 s
					// replace_index is 0.5, and z is halfway between replace_start and start_z.
					float replace_rate = 2.0f;
					replace_index = replace_index + Time.deltaTime*replace_rate;
					if (replace_index > 1.0f)
					{
						replace_index = 1.0f;
						replace_counter = false;
					}
					transform.position = new Vector3(transform.position.x,
					                                 transform.position.y,
					                                 Mathf.Lerp(replace_start,start_z,replace_index));
				}
			}
		}
	}
	
void OnGUI()
{
}
	
void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.Contains("Back") || col.gameObject.name.Contains("Sides"))
		{
			// A very high drag all but stops the counter once it touches an object whose name
			// contains Back or Sides.
			gameObject.gameObject.GetComponent<Rigidbody>().drag = 1000;
		}
	}
	
	void LateUpdate()
	{
		// Just in case we lose height through collisions
		if (transform.position.y > old_y + 0.01f)
		{
			// Only a rise of more than 0.01 above the last frame is undone. old_y then follows the
			// counter down, so any drop becomes the new ceiling.
			transform.position = new Vector3(transform.position.x,old_y,transform.position.z);
		}
		old_y = transform.position.y;
	}
}
