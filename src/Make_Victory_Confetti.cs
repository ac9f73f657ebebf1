using UnityEngine;

public class Make_Victory_Confetti : MonoBehaviour {

	private GameObject confetti_file;
	//How many flakes generated per frame
	private int flakes_per_frame = 4;

	// Use this for initialization
	void Start () {
		// This empty object becomes the parent of every flake. It is not destroyed along with this
		// component.
		confetti_file = new GameObject();
	}
	
	// Update is called once per frame
	void Update () {
		//Make a fixed number of flakes every frame
		for (int i=0; i<flakes_per_frame; i++)
		{
			//Load in a flake
			GameObject confetti_flake = (GameObject)Instantiate(Resources.Load("Victory_Confetti_Flake"));
			//Set its position to this object's position
			confetti_flake.transform.position = gameObject.transform.position;
			//Set its parent
			confetti_flake.transform.parent = confetti_file.transform;
		}
	}
}
