using UnityEngine;

public class Spinner : MonoBehaviour {
	private float angle;
	private float speed = 5;

	// Update is called once per frame
	void Update () 
	{
		// The angle is applied before it advances, so each frame shows the previous step.
		gameObject.transform.eulerAngles = new Vector3 (0,angle,0);
		angle = angle + Time.deltaTime * speed;
		// Turns about 5 degrees per second; wraps to 0 once past 360.
		if (angle > 360) 
		{
			angle = 0;
		}
	}
}
