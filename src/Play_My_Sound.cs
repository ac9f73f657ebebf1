using UnityEngine;

/// <summary>
/// Plays the named clip from Sounds once and removes its object when finished.
/// </summary>
public class Play_My_Sound : MonoBehaviour {

	public string sound_name;
	private AudioSource audio_s;
	private AudioClip audio_c;

	// Use this for initialization
	void Start () {
		audio_s = gameObject.AddComponent <AudioSource>();
		audio_c = Resources.Load<AudioClip> ("Sounds/" + sound_name);
		
		audio_s.clip = audio_c;
		
		if (ApplicationModel.game_sound) {
			audio_s.Play();
		}

	}
	
	// Update is called once per frame
	void Update () {
		// With sound off nothing plays, so the object goes at once.
		if(!audio_s.isPlaying)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	
	}//end of update

}//eend of play my sound
