/*
 * Marks a puck as inside a no-score area while its collider, matched by a name containing Blue or
 * Red, stays within this trigger.
 */
using UnityEngine;

public class No_Score_Zone :MonoBehaviour{

	void OnTriggerEnter(Collider col)
	{

		if(col.name.Contains("Blue") || col.name.Contains ("Red"))
		{
			col.gameObject.GetComponent<Cross_Slider_Controller>().no_score_zone = true;
		}

	}
	void OnTriggerExit(Collider col)
	{
		if(col.name.Contains("Blue") || col.name.Contains ("Red"))
		{
			col.gameObject.GetComponent<Cross_Slider_Controller>().no_score_zone = false;
		}
	}



}//end of no score zone
