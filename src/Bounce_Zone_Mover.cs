/*
 * Slides this object back and forth along local x between 0 and 96.601, keeping the fixed y and z
 * from begin. Each step moves lerp_fraction by 0.01, clamps it at 1 or 0, and reverses direction
 * at either end.
 */
using UnityEngine;

public class Bounce_Zone_Mover : MonoBehaviour {

	Vector3 begin;
	Vector3 end;
	float timer = 0.0f;
	public float lerp_fraction = 0.0f;
	bool direction = true;
	float speed = 0.01f;
	float timer_speed = 0.01f;

	// Use this for initialization
	void Start () {

		 begin  = new Vector3 (0.0f, -0.035824f, 8.3152f);
		 end  = new Vector3 (96.601f, -0.035824f, 8.3152f);
		timer = timer_speed;
	}
	
	// Update is called once per frame
	void Update () {

		timer -= Time.deltaTime;

		// The timer is reset rather than accumulated, so at most one step runs per frame. At 60
		// fps each frame (0.0167 s) exceeds 0.01, so one step runs every frame and a full sweep
		// takes about 100 frames.
		if (timer < 0.0f) 
		{
			timer = timer_speed;

			if (direction) 
			{
				lerp_fraction += speed;

				if (lerp_fraction > 1.0f) 
				{
					lerp_fraction = 1.0f;
					direction = false;
				}
			} 
			else 
			{
				lerp_fraction -= speed;

				if (lerp_fraction < 0.0f) 
				{
					lerp_fraction = 0.0f;
					direction = true;
				}
			}

			float new_x = Mathf.Lerp (begin.x, end.x, lerp_fraction);
			this.transform.localPosition = new Vector3 (new_x, begin.y, begin.z);
		}
	}
}
