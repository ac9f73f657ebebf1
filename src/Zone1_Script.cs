using UnityEngine;

public class Zone1_Script : MonoBehaviour {
		/// <summary>
		/// Only pieces named Blue… or Red… count, and each must carry a Cross_Slider_Controller or a
		/// Slider_Controller.
		/// </summary>
		void OnTriggerEnter(Collider col) {
			if (col.name.StartsWith("Blue") ||  col.name.StartsWith("Red")) {
				if (col.gameObject.GetComponent<Cross_Slider_Controller>() != null)
					col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_1 = true; 
				else
					col.gameObject.GetComponent<Slider_Controller>().zone1 = true;
			}
		}
		void OnTriggerExit (Collider col) {
			if (col.name.StartsWith("Blue") ||  col.name.StartsWith("Red")) {
				if (col.gameObject.GetComponent<Cross_Slider_Controller>() != null)
					col.gameObject.GetComponent<Cross_Slider_Controller>().cross_score_1 = false; 
				else
					col.gameObject.GetComponent<Slider_Controller>().zone1 = false;
			}
		}
}
