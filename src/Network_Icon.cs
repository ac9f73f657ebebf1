using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the network icon while a networked game is running and hides it otherwise.
/// </summary>
public class Network_Icon : MonoBehaviour {

	private Image icon;
	
	private float icon_timer;
	private float icon_timer_speed;
	private bool icon_display;

	// Use this for initialization
	void Start () {
		icon = gameObject.GetComponentInChildren<Image>();
		icon_timer = icon_timer_speed;

	}


	// Update is called once per frame
	void Update () {

		if(ApplicationModel.networked_game)
		{
			icon_timer -= Time.deltaTime;
			if(icon_timer < 0)
			{
			
				icon_timer = icon_timer_speed;
				icon_display = true;
			
				if(icon_display)
				{
					icon.enabled = true;
				}
				else
				{
					icon.enabled = false;
				}
			}
		}
		else
		{
			icon.enabled = false;
		}
	
	}//end of update

}//end of network icon
