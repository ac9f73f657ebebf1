/*
 * While a piece overlaps this trigger, it is flagged as being in zone 3. Entering sets the flag
 * and leaving clears it: cross_score_3 on a Cross_Slider_Controller, otherwise zone3 on a
 * Slider_Controller.
 */
using UnityEngine;

public class Zone3_Script : MonoBehaviour {
	void OnTriggerEnter(Collider col) {
		// Objects whose names don't start with Blue or Red are ignored.
		if (col.name.StartsWith("Blue") ||  col.name.StartsWith("Red")) {
			if (col.gameObject.GetComponent<Cross_Slider_Controller>() != null)
				col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_3 = true; 
			else
				col.gameObject.GetComponent<Slider_Controller>().zone3 = true;
		}
	}
	/// <summary>
	/// Clearing the flag on exit keeps it true only while the overlap lasts.
	/// </summary>
	void OnTriggerExit (Collider col) {
		if (col.name.StartsWith("Blue") ||  col.name.StartsWith("Red")) {
			if (col.gameObject.GetComponent<Cross_Slider_Controller>() != null)
				col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_3 = false; 
			else
				col.gameObject.GetComponent<Slider_Controller>().zone3 = false;
		}
	}
}
