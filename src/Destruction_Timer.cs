using UnityEngine;

/// <summary>
/// Destroys its object once set_time seconds have passed since Start.
/// </summary>
public class Destruction_Timer : MonoBehaviour {

	float timer = 0.0f; 
	public float set_time = 10f;

	void Start () {
		timer = set_time;
	
	}
	
	// Update is called once per frame
	void Update () {
		timer = timer - Time.deltaTime;

		if (timer < 0) {

			Destroy(this.gameObject);


		}
	}
}
