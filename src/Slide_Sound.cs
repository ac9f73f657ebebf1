using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This script plays a looping slide sound while the puck is moving
/// </summary>
public class Slide_Sound : MonoBehaviour 
{
	
	private AudioSource audios;
	private AudioClip audioc;
	private Rigidbody rb;
	private float volume;
	void Start()
	{
		audios=gameObject.AddComponent<AudioSource>();
		
		audioc = Resources.Load<AudioClip>("Sounds/Slide");
		//Load in Audio Clip
		audios.clip = audioc;
		
		// A tenth of the source's volume. With the default of 1 this gives 0.1.
		volume = audios.volume/10f;
		rb = GetComponent<Rigidbody>();
		
		
	}
	
	//plays sound when the velocity is greater than 0.3
	
	void Update()
	{
		// v is the puck's speed, so the volume grows with it.
		float v = Mathf.Abs(Vector3.Distance(rb.velocity, Vector3.zero));
		if (v > 0.3f)
		{
			audios.volume = volume * v;
			if (!audios.isPlaying)
			{
				if (ApplicationModel.game_sound==true)
				{
				audios.Play();
				// Looping is set after Play. The clip still repeats until the Stop below.
				audios.loop=true;
				}
			}
		}else{
			audios.Stop();
		}
	}
	
	
}
