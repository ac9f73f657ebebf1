using UnityEngine;

public class Puck_Animation : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {
		// Needs an object named JumpingPuck that has an Animator.
		anim = GameObject.Find ("JumpingPuck").GetComponent<Animator>();
		Debug.Log ((((Animator)anim).animation).ToString() );

	}
	
	// Update is called once per frame
	void Update () {
		if(!anim.animation.isPlaying)
		{
		}

	
	}

}//end of puck animation
