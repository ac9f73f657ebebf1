/*
 * Places and moves a camera around a four-sided board, with sides indexed 0 to 3 by
 * camera_direction. Start computes one throw spot per side. Other scripts drive the camera through
 * public flags that LateUpdate consumes. new_location snaps the camera to a side, move_camera
 * starts a one-second pan toward the puck in counter_trans, and track_motion or end_of_round_reset
 * make it follow the puck every frame. LateUpdate runs after every Update, so it reads that
 * frame's puck position.
 */
using UnityEngine;

public class Cross_Camera_Control : MonoBehaviour {

	private float standard_height = 2f;
	public bool new_location;
	public int game_type;
	public int camera_direction;
	public bool end_of_round_reset;

	public bool reset;
	public Transform counter_trans;
	private float camera_offset;

	public bool track_motion;
	public bool move_camera;
	public bool camera_moving;

	private float start_x;
	private float start_y;
	private float start_z;

	private float cam_current_pos;
	private float cam_from;
	private float cam_to;
	private float cam_index;
	public bool reset_camera;

	private Vector3 corner0;
	private Vector3 corner1;
	private Vector3 corner2;
	private Vector3 corner3;
	private float run_width;
	private float run_depth;
	/// <summary>
	/// One spot per side, indexed by camera_direction. A direction outside 0 to 3 makes that
	/// indexing throw IndexOutOfRangeException.
	/// </summary>
	private Vector3[] throw_locations;
	
	// Use this for initialization
	void Start () {

		corner0 = new Vector3(38.394f, transform.position.y, -7.0742f);
		corner1 = new Vector3(48.1f, transform.position.y, 2.1959f);
		corner2 = new Vector3(38.394f, transform.position.y, 11.8640f);
		corner3 = new Vector3(29.162f, transform.position.y, 2.1959f);
		run_width = (1.1259995f);
		run_depth = (0.66400146f);
		throw_locations = new Vector3[4];
		camera_offset = 1.5f;

		// The spot is centred on its run and pushed back by the offset. For side 0: x = 38.394 +
		// 1.126/2 ≈ 38.957, z = -7.0742 + 0.664/2 - 1.5 ≈ -8.242, and the height is 2. Sides 1 and
		// 3 swap width and depth.
		throw_locations[0] = new Vector3(corner0.x + (run_width/2), standard_height, corner0.z + (run_depth/2) - camera_offset);
		throw_locations[1] = new Vector3(corner1.x + (run_depth/2) + camera_offset, standard_height, corner1.z + (run_width/2));
		throw_locations[2] = new Vector3(corner2.x + (run_width/2), standard_height, corner2.z + (run_depth/2) + camera_offset);
		throw_locations[3] = new Vector3(corner3.x + (run_depth/2) - camera_offset, standard_height, corner3.z + (run_width/2));

		start_x = transform.position.x;
		start_y = transform.position.y;
		start_z = transform.position.z;
		cam_current_pos = transform.position.x;

		end_of_round_reset = false;
		track_motion = false;
		move_camera = true;
		camera_direction = 0;
	}
	
	void LateUpdate () {

		// A side change snaps the camera and cancels any pan or pending pan, so move_camera must
		// be set again to pan toward the puck.
		if(new_location){
			new_location = false;
			transform.position = throw_locations[camera_direction];

			switch(camera_direction){
			case 0:
				transform.eulerAngles = new Vector3(17f, 0f, 0f);
				break;
			case 1:
				transform.eulerAngles = new Vector3(17f, 270f, 0f);
				break;
			case 2:
				transform.eulerAngles = new Vector3(17f, 180f, 0f);
				break;
			case 3:
				transform.eulerAngles = new Vector3(17f, 90f, 0f);
				break;
			}
			
			move_camera = false;
			camera_moving = false;
		}
		
		if(!end_of_round_reset){
			// Following takes priority: while track_motion is on, a pending move_camera request is
			// held rather than consumed.
			if(track_motion){
				Move_View();
			} else if(move_camera){

				// With no puck assigned, the request stays pending and is retried each frame until
				// counter_trans is set.
				if(counter_trans != null){
					
					switch(camera_direction){
					case 0:
						cam_from = transform.position.x;
						cam_to = counter_trans.position.x;
						break;
					case 1:
						cam_from = transform.position.z;
						cam_to = counter_trans.position.z;
						break;
					case 2:
						cam_from = transform.position.x;
						cam_to = counter_trans.position.x;
						break;
					case 3:
						cam_from = transform.position.z;
						cam_to = counter_trans.position.z;
						break;
				}
					
					move_camera = false;
					camera_moving = true;
					cam_index = 0;
				}

			}
			
			if(camera_moving){
				// cam_index is clamped at 1, so a pan lasts one second. For example, a pan from x
				// 38.957 to a puck at 39.5 reaches Lerp = 39.229 after half a second.
				cam_index = cam_index + Time.deltaTime;
				if(cam_index > 1){
					cam_index = 1;
					camera_moving = false;
				}
				
				switch(camera_direction){
				case 0:
					cam_current_pos = Mathf.Lerp(cam_from, cam_to, cam_index);
					transform.position = new Vector3(cam_current_pos, transform.position.y, transform.position.z);
					break;
				case 1:
					cam_current_pos = Mathf.Lerp(cam_from, cam_to, cam_index);
					transform.position = new Vector3(transform.position.x, transform.position.y, cam_current_pos);
					break;
				case 2:
					cam_current_pos = Mathf.Lerp(cam_from, cam_to, cam_index);
					transform.position = new Vector3(cam_current_pos, transform.position.y, transform.position.z);
					break;
				case 3:
					cam_current_pos = Mathf.Lerp(cam_from, cam_to, cam_index);
					transform.position = new Vector3(transform.position.x, transform.position.y, cam_current_pos);
					break;
				}
				
			}
			
			// This check runs after the pan step, so a snap overrides that frame's lerped
			// position, but an unfinished pan resumes on the next frame.
			if(reset_camera){
				reset_camera = false;
				Move_View();
			}

		} else {
			Move_View();
		}
	}

	void Move_View(){
		
		if(counter_trans != null){
			switch(camera_direction){
			case 0:
				// On side 0 in game type 0, the camera follows only after the puck's x passes
				// 29.91945. Until then it keeps its position.
				if(counter_trans.position.x > 29.91945 || game_type != 0){
					transform.position = new Vector3(counter_trans.position.x, transform.position.y, 
					                                 counter_trans.position.z - camera_offset);
				}
				break;
			case 1:
				transform.position = new Vector3(counter_trans.position.x + camera_offset, transform.position.y, 
				                                 counter_trans.position.z);
				break;
			case 2:
				transform.position = new Vector3(counter_trans.position.x, transform.position.y, 
				                                 counter_trans.position.z + camera_offset);
				break;
			case 3:
				transform.position = new Vector3(counter_trans.position.x - camera_offset, transform.position.y, 
				                                 counter_trans.position.z);
				break;
			}
		} else {
			// With no puck assigned, the camera falls back to the throw spot of its direction.
			transform.position = throw_locations[camera_direction];
		}
	}
}
