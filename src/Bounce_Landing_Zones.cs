/*
 * Records which numbered landing zone a puck currently sits in. The zone number comes from the
 * object's name. Entering the trigger writes that number into the puck's
 * Cross_Slider_Controller.bounce_score. Leaving the trigger resets the score to -1.
 */
using UnityEngine;

public class Bounce_Landing_Zones : MonoBehaviour {

	/// <summary>
	/// Stays -1 when the name matches none of BounceZone1 to BounceZone12 exactly; "BounceZone13"
	/// also keeps -1.
	/// </summary>
	int my_zone = -1;

	// Use this for initialization
	void Start () {

		if (this.gameObject.name == "BounceZone1")
			my_zone = 1;

		if (this.gameObject.name == "BounceZone2")
			my_zone = 2;
		
		if (this.gameObject.name == "BounceZone3")
			my_zone = 3;

		if (this.gameObject.name == "BounceZone4")
			my_zone = 4;
		
		if (this.gameObject.name == "BounceZone5")
			my_zone = 5;
		
		if (this.gameObject.name == "BounceZone6")
			my_zone = 6;
		
		if (this.gameObject.name == "BounceZone7")
			my_zone = 7;
		
		if (this.gameObject.name == "BounceZone8")
			my_zone = 8;
		
		if (this.gameObject.name == "BounceZone9")
			my_zone = 9;
		
		if (this.gameObject.name == "BounceZone10")
			my_zone = 10;
		
		if (this.gameObject.name == "BounceZone11")
			my_zone = 11;
		
		if (this.gameObject.name == "BounceZone12")
			my_zone = 12;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.Contains ("Puck")) 
		{
			// Any object whose name contains "Puck" must carry Cross_Slider_Controller, or
			// GetComponent returns null and this line throws.
			col.gameObject.GetComponent<Cross_Slider_Controller> ().bounce_score = my_zone;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.name.Contains ("Puck")) 
		{
			// The score is cleared only if this zone still owns it. A puck that enters zone 4
			// before leaving zone 3 keeps the value 4.
			if (col.gameObject.GetComponent<Cross_Slider_Controller> ().bounce_score == my_zone) 
			{
				col.gameObject.GetComponent<Cross_Slider_Controller> ().bounce_score = -1;
			}
		}
	}
}
