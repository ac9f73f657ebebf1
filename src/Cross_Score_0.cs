/*
 * Trigger zone for score band 0. When a collider whose name contains "Blue" or "Red" enters, its
 * Cross_Slider_Controller gets cross_score_0 set true, and it is set false again on exit.
 */
using UnityEngine;
using System.Timers;

public class Cross_Score_0 : MonoBehaviour {

	public Cross_Score_0 () {

	}
	private void OnTriggerEnter (Collider col){
		if (col.name.Contains("Blue") || col.name.Contains("Red")){
			col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_0 = true;

		}
	
	}
	
	private void OnTriggerExit (Collider col){
		if (col.name.Contains("Blue") || col.name.Contains("Red")){
			col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_0 = false;

		}
	}
}
