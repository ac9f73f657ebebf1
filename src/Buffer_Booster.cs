/*
 * Deflects any rigidbody entering the trigger, puck or not, by swapping and negating its
 * horizontal axes and dropping y. It plays a bounce sound when game sound is on.
 */
using UnityEngine;

public class Buffer_Booster : MonoBehaviour {

	AudioClip audio_c;
	AudioSource audio_s;

	// Use this for initialization
	void Start () 
	{
		// The AudioSource is created at start so that OnTriggerEnter can play the clip straight
		// away.
		audio_s = this.gameObject.AddComponent<AudioSource> ();
		audio_c = Resources.Load<AudioClip> ("Sounds/bounce");
		audio_s.clip = audio_c;
	}

	void OnTriggerEnter(Collider col)
	{
		Rigidbody r = col.gameObject.GetComponent<Rigidbody> ();
		if (r != null) 
		{
			Vector3 x = r.velocity;

			r.velocity = Vector3.zero;

			// For example, a velocity of (3, 0, -4) becomes (4, 0, -3).
			Vector3 z = new Vector3 (x.z  * -1.0f, 0.0f, (x.x)  * -1.0f);
			r.velocity = z;

			if (ApplicationModel.game_sound) {
				audio_s.Play ();
			}
		}
	}
}
