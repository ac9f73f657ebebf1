/*
 * Kicks a puck back by reversing its z velocity five times over and zeroing y. For example, (1, 0,
 * -2) becomes (1, 0, 10).
 */
using UnityEngine;

public class Bounce_Zone_Triggers : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.Contains ("Puck")) 
		{
			Vector3 v = col.gameObject.GetComponent<Rigidbody> ().velocity;
			col.gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (v.x, 0.0f, v.z * -5.0f);
		}
	}
}
