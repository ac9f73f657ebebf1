using UnityEngine;

public class Splash_Timer : MonoBehaviour {
	
	float min_time = 5;
	float timer;
	
	void Start () {
		timer = min_time;
	}
	
	// Update is called once per frame
	void Update () {
	timer -= Time.deltaTime;
	// Leaves after 5 seconds, or at once on any touch.
	if (timer < 0 || Input.touchCount > 0)
	{
		Application.LoadLevel("Resized");
		}
	}
}
