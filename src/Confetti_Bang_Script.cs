/*
 * Spawns 50 Flake prefabs at this object's position, each pushed by a random force of 0 to 10 on
 * each axis.
 */
using UnityEngine;

public class Confetti_Bang_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
      	for(int count=0; count<50; count++) {

	      GameObject flake =(GameObject) GameObject.Instantiate(Resources.Load("Flake"));

		  flake.transform.position = this.gameObject.transform.position;
	
	      flake.GetComponent<Rigidbody>().AddForce(Random.Range(0f, 10f), Random.Range(0f, 10f), Random.Range(0f, 10f));
      }

	}
}
