/*
 * Positions the camera after other objects have moved each frame, in one of three modes. With
 * dutchboard set it holds a fixed raised view. During end_of_round_reset it returns to a home spot
 * at (0, 2, 0.9). Otherwise it follows counter_trans. move_camera and reset_camera are one-shot
 * requests that are cleared as soon as they are handled.
 */
using UnityEngine;

public class Camera_Controller : MonoBehaviour {

	public bool end_of_round_reset = false;
	public bool dutchboard = false;
	public bool reset = false;
	public Transform counter_trans = null;

	public bool track_motion = false;
	float camera_offset;
	public bool move_camera;
	bool camera_moving;
	float start_z;
	float cam_current_x;
	float cam_from, cam_to;
	float cam_index;
	public bool reset_camera;

	// Use this for initialization
	void Start () 
	{
		// The camera sits 0.5 behind its target on z, so the home z is 1.40 - 0.5 = 0.9.
		camera_offset = 0.5f;
		transform.position = new Vector3 (0.0f, 2, 1.40f - camera_offset);
		start_z = transform.position.z;
		cam_current_x = transform.position.x;
	}

	void LateUpdate () 
	{

		if (dutchboard) 
		{
			Dutchboard_Camera ();
		} 
		else if (end_of_round_reset == false) 
		{
			// counter_trans must be assigned whenever tracking, moving or resetting is used.
			if (track_motion) {
				transform.position = new Vector3 (counter_trans.position.x, transform.position.y, counter_trans.position.z - camera_offset);
			}

			if (move_camera) {
				move_camera = false;
				camera_moving = true;
				cam_from = transform.position.x;
				cam_to = counter_trans.position.x;
				cam_index = 0.0f;
			}

			// cam_index grows by elapsed seconds and clamps at 1, so the x glide lasts about one
			// second, with z held at start_z.
			if (camera_moving) {
				cam_index += Time.deltaTime;
				if (cam_index > 1.0f) {
					cam_index = 1.0f;
					camera_moving = false;
				}

				cam_current_x = Mathf.Lerp (cam_from, cam_to, cam_index);
				transform.position = new Vector3 (cam_current_x, transform.position.y, start_z);
			}

			if (reset_camera) {
				reset_camera = false;
				transform.position = new Vector3 (counter_trans.position.x, transform.position.y, counter_trans.position.z - camera_offset);
			}
		} 
		else 
		{
			transform.position = new Vector3 (0.0f, 2, 1.40f - camera_offset);
		}
	}

	void Dutchboard_Camera()
	{
		transform.position = new Vector3(68.0f, 76.0f, -140.0f);
		transform.eulerAngles = new Vector3 (24.64f, 0.0f, 0.0f);
	}
}
