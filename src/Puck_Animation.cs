using UnityEngine;

public class Puck_Animation : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {
		// Needs an object named JumpingPuck that has an Animator; a legacy Animation beside it is
		// optional.
		anim = GameObject.Find ("JumpingPuck").GetComponent<Animator>();
		Debug.Log (anim.animation);

	}
	
	// Update is called once per frame
	void Update () {
		if(anim.animation != null && !anim.animation.isPlaying)
		{
		}

	
	}

}//end of puck animation
