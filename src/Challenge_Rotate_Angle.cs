/*
 * Animates a UI Image by stepping through a sprite array every 0.05 seconds, about 20 frames a
 * second, starting at a random frame. orange takes precedence over red, and with neither set the
 * plain sprites are used.
 */
using UnityEngine;

public class Challenge_Rotate_Angle : MonoBehaviour {

	public Sprite[] sprites;
	public Sprite[] redsprites;
	public Sprite[] orangesprites;
	public bool red;
	public bool orange;
	int current_sprite;

	float anim_timer = 0.0f;
	float anim_speed = 0.05f;

	// Use this for initialization
	void Start () 
	{
		current_sprite = Random.Range (0, sprites.Length);
		anim_timer = anim_speed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		anim_timer -= Time.deltaTime;
		if (anim_timer < 0.0f) 
		{
			anim_timer = anim_speed;
			current_sprite++;

			// The wrap uses sprites.Length for all three arrays, so redsprites and orangesprites
			// need at least as many entries whenever they are selected.
			if (current_sprite >= sprites.Length) 
			{
				current_sprite = 0;
			}

			if (orange) 
			{
				this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = orangesprites [current_sprite];
			} 
			else if(red)
			{
				this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = redsprites [current_sprite];
			}
			else 
			{
				this.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = sprites [current_sprite];
			}

		}
	}
}
