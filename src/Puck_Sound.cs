using UnityEngine;

/// <summary>
/// This script plays the clack sound when pucks collide
/// </summary>
public class Puck_Sound : MonoBehaviour 
{
	
	private AudioSource audios;
	private AudioClip audioc;
	private Rigidbody rb;
	private float volume;
	private bool sound_playing;
	
	void Start()
	{
		audios=gameObject.AddComponent<AudioSource>();
		
		audioc = Resources.Load<AudioClip>("Sounds/Clack");
		//Load in Audio Clip
		audios.clip = audioc;
		
		audios.rolloffMode=AudioRolloffMode.Linear;
		
		rb = gameObject.GetComponent<Rigidbody>();
		
		//for sound queueing
		sound_playing=false;
		
	}
	
		
	void Update()
	{
		if (sound_playing==true && audios.isPlaying==false)
		{
			// This is a counter shared by every puck. It is decremented exactly once per clack
			// started, paired with the increment below, here or in OnDestroy.
			ApplicationModel.puck_sounds_playing--;
			sound_playing=false;
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.Contains("Puck")==true)
		{
			// At most 10 clacks play at once across all pucks.
			if (ApplicationModel.puck_sounds_playing<10)
			{
				if (audios.isPlaying==false && ApplicationModel.game_sound)
				{
					if (ApplicationModel.puck_sounds_playing<10)
					{
						
					float hit_strength=col.relativeVelocity.magnitude;
					// Volume is half the relative speed, capped at full. For example, 1 gives 0.5,
					// and 2 or more gives 1.
					float nvol=Mathf.Clamp(hit_strength/2,0.0f,1);
					sound_playing=true;
					ApplicationModel.puck_sounds_playing++;
					
					audios.volume=nvol;
					audios.Play();
				}
			}
		}
	}
}
	
	void OnDestroy()
	{
		// A puck removed while its clack still plays gives its place in the counter back.
		if (sound_playing==true)
		{
			ApplicationModel.puck_sounds_playing--;
		}
	}
}
