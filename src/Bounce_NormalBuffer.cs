/*
 * Reflects a "Puck" object along z, keeping x and zeroing y. For example, a velocity of (2, 1, -5)
 * becomes (2, 0, 5).
 */
using UnityEngine;

public class Bounce_NormalBuffer : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.Contains ("Puck")) {
			Debug.Log ("We hit" + col.gameObject.name);
			Rigidbody r = col.gameObject.GetComponent<Rigidbody> ();
			if (r != null) {
				Vector3 x = r.velocity;
				Debug.Log ("Hit wall" + x.ToString());

				r.velocity = Vector3.zero;

				Vector3 z = new Vector3 (x.x, 0.0f, (x.z)  * -1.0f);
				r.velocity = z;
			}
		}
	}
}
