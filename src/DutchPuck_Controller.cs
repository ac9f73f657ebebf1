using UnityEngine;

// Controller for all aspects of a Dutch game puck
public class DutchPuck_Controller : MonoBehaviour {

	// Puck ID
	public int puck_id = -1;
	
	// Physics rigidbody
	private Rigidbody this_rigid_body;

	// Expected diameter of puck, used for distance checks between pucks
	private float min_width = 2.1724f;
	
	// Used for 'dragging pucks' fix
	private Vector3 previous_puck_location = Vector3.zero;
	
	// Whether this puck is still in play
	public bool is_active = true;

	// Game controller
	public Dutchboard_Game_Controls our_game;

	// Prevents 'dragging pucks' issue where collider would drag a flush puck along for a frame
	public bool collider_overlap;

	// Whether the AI throws this puck, and whether it has already been thrown
	public bool ai_throw;
	public bool has_been_throw;
	
	// Whether puck has rested and stopped moving
	private Vector3 previous_pos;
	private int rest_counter;

	// Area in which the player may drag the puck
	private Rect throw_box;

	// Puck's current distance on the Z-axis
	public float current_z;

	// Misc debug messages
	private string debug_messages;
	
	// Booleans to flag which zone this puck is in, if any
	public bool zone1;
	public bool zone2;
	public bool zone3;
	public bool zone4;
	public bool no_score_zone;
	
	// Used to sort pucks into scoring order
	public float total_puck_time;
	public float throw_timer;
	public float throw_timer_begin;
	public float throw_timer_end;
	public bool passed_into_play;

	// AudioSource
	private AudioSource audio_s;

	// Puck volume
	public float puck_volume = 10f;

	// AudioClip
	private AudioClip audio_c;
	
	// Used for dynamic piloting
	private bool moving_counter;
	private Vector3 begin_shot;
	private Vector3 end_shot;
	private float time_begin;
	private float time_end;
	private float volume_control = 1f;

	// Raycast
	private RaycastHit hit;
	private Vector3 previous_hit;
	private bool sound_playing;
	
	// Use this for initialization
	void Start () {
		this_rigid_body = this.gameObject.GetComponent<Rigidbody>();
		
		audio_s = this.gameObject.AddComponent<AudioSource> ();
		audio_c = Resources.Load<AudioClip>("Sounds/WoodenPuck");
		
		audio_s.clip = audio_c;
		audio_s.playOnAwake = false;
		audio_s.rolloffMode = AudioRolloffMode.Linear;
	
		// Throw area in world x and z; its x span, 46.134 to 90.269, is the same range AIThrow
		// picks from.
		throw_box = new Rect (46.134f, -110.68f, 44.135f, 46.812f);
		ai_throw = false;
		
		this.transform.position = new Vector3 (69.39f, 16.31079f, -84.472f);
		
		// Debug
		debug_messages = string.Empty;
		
		// Used to sort into score order
		throw_timer_begin = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (has_been_throw == false)
		{
			if (our_game.sense_menu == null)
				Check_For_Player_Throw ();
		}
	
		if (is_active==true)
		{
			if (has_been_throw) {
			
				Check_if_Stationary ();
			}
		}
		
		// The puck is pinned to the board height every frame; this must match the y used in Start,
		// the drag and the AI throw, or pucks would hop between heights.
		if (this.transform.position.y != 16.31079f)
		{
			this.transform.position = new Vector3(this.transform.position.x, 16.31079f, this.transform.position.z);
		}
		
		if (ai_throw == true && has_been_throw == false)
		{
			AIThrow ();
		}
		
		// Used to sort pucks into score order, by distance away from puck line
		current_z = this.transform.position.z;
		
		// Resolve any puck touches
		Check_For_Bouncebacks ();
		
		// Resolve any sound control
		if (sound_playing && ! audio_s.isPlaying) {
		
			// The shared counter is released only once the clip has finished, which keeps the
			// limit of 5 simultaneous puck sounds accurate.
			ApplicationModel.puck_sounds_playing--;
			sound_playing = false;
		}

	}	// END of Update
	
	
	// Physics
	void FixedUpdate () {
	
		if (is_active == true) {
			
			// Prevent dragging pucks
			if (collider_overlap == true) {
			
				collider_overlap = false;
				this_rigid_body.MovePosition (previous_puck_location);
			}
			
			// Another check to prevent dragging pucks
			else if (previous_puck_location != this.transform.position) {
			
				for (int j = 0; j < our_game.puck_positions.Length; ++j) {
	
					// A puck closer than min_width to any other puck still in pucks_to_throw is
					// snapped back to its last position; setting j past the array length ends the
					// loop after the first hit.
					if (j != puck_id && our_game.pucks_to_throw[j] == 1 && Mathf.Abs (Vector3.Distance (this.transform.position, our_game.puck_positions[j])) < min_width) {
	
						this_rigid_body.MovePosition (previous_puck_location);
						j = 99999;
					}
				}
			}
		
			// Update array
			previous_puck_location = this.transform.position;
			// Other pucks read this slot in their own FixedUpdate, so puck_id must be a valid
			// index into puck_positions before the first physics step; the default of -1 would
			// throw.
			our_game.puck_positions[puck_id] = this.transform.position;
		}
		
	}	// END of FixedUpdate
	
	
	
	// Check if the puck has stopped moving
	// Controls game scoring
	void Check_if_Stationary () {
	
		// Check for rest
		if (Mathf.Abs(Vector3.Distance(previous_pos, this.transform.position))<0.5f) {
		
			rest_counter++;
			// About 100 consecutive frames with movement under 0.5 are needed before the puck
			// counts as settled and the next puck is released.
			if (rest_counter > 100) {
			
				is_active = false;
				
				// Prevents dutchboard jerking on user throw
				our_game.next_puck = true;
			}
			
		} else {
		
			// Reset happens if puck is still moving
			rest_counter = 0;
		}
		
		previous_pos = this.transform.position;
	}
	
	
	
	// Check for throws
	void Check_For_Player_Throw () {
	
		
		// debug
		Vector3 touch_location = Vector3.zero;
		
		foreach (Touch touch in Input.touches) {
	
			Vector3 world_position = touch.position;
			debug_messages = touch.position.ToString();
			
			touch_location = touch.position;
		
			// Check for throw start
			if(touch.phase == TouchPhase.Began) {
			
				moving_counter = true;
				begin_shot = this.transform.position;
				
				time_begin = Time.time;
			}
			
			// Check for game and puck moves
			if(touch.phase == TouchPhase.Moved) {
			
				// Used for control panel
				if (world_position.y < (Screen.height / 2f))
				{
					previous_hit = hit.point;
					Ray touch_position = Camera.main.ScreenPointToRay(world_position);
					int flags = 1 << 10; // http://docs.unity3d.com/ScriptReference/Physics.Raycast.html  Use layers
					// The ray only hits layer 10; if it misses, hit keeps its previous point, so
					// the puck does not move.
					Physics.Raycast(touch_position, out hit, 500f, flags);
				
					Vector2 touch_point = new Vector2(hit.point.x, hit.point.z);
					// The puck follows the finger only inside the throw area, taken in x and z.
					if (throw_box.Contains(touch_point))
					{
					
						this.transform.position = new Vector3(hit.point.x, 16.31079f, hit.point.z);
					}
					
					// Whenever the drag moves back towards the player, the shot start is reset
					// here, so only the final forward stroke sets speed and direction.
					if (previous_hit.z > hit.point.z) {
					
						begin_shot = hit.point;
						time_begin = Time.time;
					}
				}
			
			}	// END of Moved		
			
			// Check for end of throw
			if (touch.phase == TouchPhase.Ended) {
			
				// Get finish time
				time_end = Time.time;
				
				// Used to sort into throw order
				throw_timer_end = Time.time;
				// Time from this puck's Start to its release, stored per puck so pucks can be put
				// in order when scoring.
				throw_timer = throw_timer_end - throw_timer_begin;
				total_puck_time += throw_timer;
				our_game.puck_times[puck_id] = total_puck_time;
				
				moving_counter = false;
				end_shot = this.transform.position;
				
				float z_distance = 0f;
				z_distance = Mathf.Abs(end_shot.z - begin_shot.z);
				
				
				// Add speed multiplier
				float total_time = time_end - time_begin;
				float total_distance = Mathf.Abs(Vector3.Distance(end_shot, begin_shot));
				// If the touch begins and ends in the same frame, total_time is zero and this
				// divides by zero.
				float total_speed = Mathf.Abs(total_distance / total_time);
				
				
				// v0.7 - Dynamic pilot
				float dynamic_pilot_out_min = 200f;
				float dynamic_pilot_out_max = 17000f;
				
				float dynamic_pilot_in_min = 0f;
				float dynamic_pilot_in_max = 3000f;		// This seemed a good default
				
				float dynamic_pilot_value = ApplicationModel.dutch_sensitivity;
				
				float value = total_speed - dynamic_pilot_in_min;
				value *= dynamic_pilot_value;
				
				// Clamping keeps aProgress at or below 1, so the applied force never exceeds the
				// output maximum.
				if (value > dynamic_pilot_in_max) {
				
					value = dynamic_pilot_in_max;
				}
				
				// Example: a 1500 swipe speed at sensitivity 1 gives aProgress 0.5, so total_speed
				// becomes 200 + 0.5 * 16800 = 8600.
				float aProgress = value / dynamic_pilot_in_max;	// normalize
				total_speed = Mathf.Lerp(dynamic_pilot_out_min, dynamic_pilot_out_max, aProgress);
				
				Vector3 throw_vector = end_shot - begin_shot;
				
				// A throw counts only when it is fast enough, actually travels, ends in the lower
				// half of the screen, is the first throw and moves towards positive z, down the
				// board.
				if (total_speed > 300 && z_distance > 0.5f && touch_location.y < (Screen.height / 2f) && has_been_throw != true && throw_vector.z > 0) {
				
					// Propel puck LESS force if moving slower
					throw_vector = throw_vector.normalized * total_speed;
					
					this_rigid_body.AddForce (throw_vector);
					has_been_throw = true;
					
				}
				
				
			}	// END of Ended
			
		}	// END of loop through touches


	}	// END of Check_For_Player_Throw
	
	

	// Used for playing sounds
	void OnCollisionEnter (Collision col) {
	
		// Contacts with the object named Dutch:pCube21 make no sound, and a puck will not start
		// its clip again while it is still playing.
		if (col.gameObject.name != "Dutch:pCube21" && ApplicationModel.puck_sounds_playing < 5 && audio_s.isPlaying == false)
		{
			float impact_velocity = col.relativeVelocity.magnitude;
			// Example: a relative speed of 100 gives volume 0.5, and anything at 200 or above
			// plays at full volume.
			float volume_control = Mathf.Clamp(impact_velocity / 200f, 0f, 1f);
			
			sound_playing = true;
			// The counter goes up even when game sound is off; Update lowers it again because the
			// clip never starts.
			ApplicationModel.puck_sounds_playing++;
			audio_s.volume = volume_control;
			
			if (ApplicationModel.game_sound == true) {
			
				// Play sound
				audio_s.Play ();
			}
		}
	}	// END of OnCollisionEnter
	
	
	
	// Handle AI throw
	void AIThrow () {
	
		// Position
		this.transform.position = new Vector3(UnityEngine.Random.Range(46.134f, 90.269f), this.transform.position.y, this.transform.position.z);
	
		// Mostly a straight push down the board, 11500 along z, with up to 5 units of sideways
		// spread.
		Vector3 orient_board = new Vector3 (UnityEngine.Random.Range (-1f, 1f), (0f), (2300f)) * 5f;
		this_rigid_body.AddForce (orient_board);
		
		// Prevent from being thrown twice
		has_been_throw = true;
		
		throw_timer_end = Time.time;
		throw_timer = throw_timer_end - throw_timer_begin;
		total_puck_time += throw_timer;
		our_game.puck_times[puck_id] = total_puck_time;
	
	}	// END of AIThrow
	
	
	
	// Handles cleanup for pucks that bounce back out of play
	void Check_For_Bouncebacks () {
	
		if (passed_into_play == false) {
		
			// A puck must first cross past z -51.462; if it later slides back behind -52 it is
			// removed from play, and the game advances once if it was still active.
			if (this.transform.position.z > -51.462f) {
			
				passed_into_play = true;
			}
		}
		
		if (passed_into_play) {
			
			if (this.transform.position.z < -52f) {
			
				if (is_active == true) {
				
					our_game.next_puck = true;
					is_active = false;
				}
				
				// Cleanup
				Destroy (this.gameObject);
			}
		}
	
	}	// END of Check_For_Bouncebacks
	
	
	// A puck removed while its sound still plays gives its place in the shared counter back
	void OnDestroy () {
	
		if (sound_playing) {
			ApplicationModel.puck_sounds_playing--;
		}
	}
	
	

}
