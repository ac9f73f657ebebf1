using UnityEngine;

// Score zone trigger that flags the pucks lying inside it
// Attach to GameObject containing actual-size Zone colliders
public class Dutch_Score_Zone : MonoBehaviour {
	
	/// <summary>
	/// Stays 0 when the object has no recognised name, and then no switch case matches, so triggers
	/// do nothing.
	/// </summary>
	private int my_zone;
	
	// Use this for initialization
	void Start () {
		if (this.gameObject.name == "Zone1") {
			my_zone = 1;
		}
		if (this.gameObject.name == "Zone2") {
			my_zone = 2;
		}
		if (this.gameObject.name == "Zone3") {
			my_zone = 3;
		}
		if (this.gameObject.name == "Zone4") {
			my_zone = 4;
		}
		if (this.gameObject.name == "NoScoreZone") {
			my_zone = 5;
		}
	}
	
	// Flags the puck as being in this zone when it enters
	void OnTriggerEnter (Collider col) {
	
		// Find my puck child component
		if (col.name.Contains("DutchPuck")) {
		
			// Expects the puck collider to be a child of the object carrying DutchPuck_Controller;
			// if the parent has no controller, this throws.
			switch (my_zone) {
			
				case 1:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone1 = true;
					break;
				case 2:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone2 = true;
					break;
				case 3:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone3 = true;
					break;
				case 4:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone4 = true;
					break;
				case 5:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().no_score_zone = true;
					break;
			}
		}
		
	}	// END of OnTriggerEnter
	
	
	// Resets a puck's trigger if it manages to move out of the Score Zone
	void OnTriggerExit (Collider col) {
	
		// Find my puck child component
		if (col.name.Contains("DutchPuck")) {
		
			// Clearing the flag on exit means a puck only counts for zones it currently lies in;
			// crossing zones in a row leaves only the last one set.
			switch (my_zone) {
			
				case 1:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone1 = false;
					break;
				case 2:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone2 = false;
					break;
				case 3:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone3 = false;
					break;
				case 4:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().zone4 = false;
					break;
				case 5:
					col.gameObject.transform.parent.gameObject.GetComponent<DutchPuck_Controller>().no_score_zone = false;
					break;
			}
		}
		
	}	// END of OnTriggerExit
	
	

}
