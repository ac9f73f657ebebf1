/*
 * While a piece overlaps this trigger, it is flagged as being in zone 2. Entering sets the flag
 * and leaving clears it: cross_score_2 on a Cross_Slider_Controller, otherwise zone2 on a
 * Slider_Controller.
 */
using UnityEngine;

public class Zone2_Script : MonoBehaviour {
	void OnTriggerEnter(Collider col) {
		// Objects whose names don't start with Blue or Red are ignored.
		if (col.name.StartsWith("Blue") ||  col.name.StartsWith("Red")) {
			if (col.gameObject.GetComponent<Cross_Slider_Controller>() != null)
				col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_2 = true; 
			else
				col.gameObject.GetComponent<Slider_Controller>().zone2 = true;
		}
	}
	/// <summary>
	/// Clearing the flag on exit keeps it true only while the overlap lasts.
	/// </summary>
	void OnTriggerExit (Collider col) {
		if (col.name.StartsWith("Blue") ||  col.name.StartsWith("Red")) {
			if (col.gameObject.GetComponent<Cross_Slider_Controller>() != null)
				col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_2 = false; 
			else
				col.gameObject.GetComponent<Slider_Controller>().zone2 = false;
		}
	}
}
