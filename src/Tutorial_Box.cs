using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tutorial tip placed in a 3000 by 3000 virtual space scaled to the screen; while shown, it
/// blocks every other CanvasGroup's raycasts.
/// </summary>
public class Tutorial_Box : MonoBehaviour {
	
	public int arrow_position = 1;
	
	Text message_area;
	Toggle tutorial_disable;
	RectTransform arrow_pos;
	
	public float x,y;
	public float arrow_x,arrow_y;
	public string tutorial_message_to_display = "NONE";
	
	CanvasGroup[] current_buttons;

	float myratiox;
	float myratioy;
	
	// Use this for initialization
	void Start () {
		// Data coordinates map to pixels by screen size over 3000: x 1500 on a 1920 wide screen
		// lands at 960.
		myratiox = Screen.width/3000.0f;
		myratioy = Screen.height/3000.0f;
		float my_x = x * myratiox;
		float my_y = y * myratioy;
		
		float arr_x = arrow_x * myratiox;
		float arr_y = arrow_y * myratioy;
		
		// Grab our various components
		message_area = GameObject.Find ("Tutorial_message_area").GetComponent<Text>();
		tutorial_disable = GameObject.Find ("Tutorial_toggle").GetComponent<Toggle>();
		
		// Set the text to our message
		if (tutorial_message_to_display != "NONE")
		{
			message_area.text = tutorial_message_to_display;
		}
		
		// Move out to where we want to appear
		
		gameObject.transform.parent.transform.gameObject.transform.position = new Vector2(my_x,my_y);
		
		// Set where the arrow should be and which way it points
		arrow_pos = GameObject.Find ("Tutorial_Arrow").GetComponent<RectTransform>();
		// 0 hides the arrow off screen; 1 to 4 turn it up, right, down, left; any other value
		// points down.
		switch (arrow_position)
		{
		case 0:
			// Hide it in the corner
			arrow_pos.transform.eulerAngles = new Vector3(0,0,0);
			arrow_pos.transform.position = new Vector3(-500,-500,0);
			break;
		case 1:
			// Point up
			arrow_pos.transform.eulerAngles = new Vector3(0,0,0);
			arrow_pos.transform.position = new Vector3(arr_x,arr_y,0);
			break;
		case 2:
			// Point right
			arrow_pos.transform.eulerAngles = new Vector3(0,0,90);
			arrow_pos.transform.position = new Vector3(arr_x,arr_y,0);
			break;
		case 3:
			// Point down
			arrow_pos.transform.eulerAngles = new Vector3(0,0,180);
			arrow_pos.transform.position = new Vector3(arr_x,arr_y,0);
			break;
		case 4:
			// Point left
			arrow_pos.transform.eulerAngles = new Vector3(0,0,270);
			arrow_pos.transform.position = new Vector3(arr_x,arr_y,0);
			break;
		default:
			// Point down
			arrow_pos.transform.eulerAngles = new Vector3(0,0,180);
			arrow_pos.transform.position = new Vector3(arr_x,arr_y,0);
			break;
		}
		
		// Disable all other buttons
		current_buttons = FindObjectsOfType<CanvasGroup>();
		foreach (CanvasGroup cg in current_buttons)
		{
			// Only groups with "Tutorial" in their name stay clickable, so the tip's own controls
			// still work.
			if (!cg.gameObject.name.Contains("Tutorial")) // Skip this
			{
				cg.blocksRaycasts = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame so changes to x, y and the arrow fields take effect live; the
		// scale is kept from Start.
		float my_x = x * myratiox;
		float my_y = y * myratioy;
		
		float arr_x = arrow_x * myratiox;
		float arr_y = arrow_y * myratioy;
		
		// Move out to where we want to appear

		gameObject.transform.parent.transform.gameObject.transform.position = new Vector2(my_x,my_y);
		
		// Arrow position 0 keeps its off-screen spot from Start.
		if (arrow_position != 0)
			arrow_pos.transform.position = new Vector3(arr_x,arr_y,0);
	}
	
	public void Delete_Box()
	{
		// Re-enable the other buttons
		foreach (CanvasGroup cg in current_buttons)
		{
			if (!cg.gameObject.name.Contains("Tutorial")) // Skip this
			{
				cg.blocksRaycasts = true;
			}
		}
		
		// Check to see if we are turning tutorial messages off
		if (!tutorial_disable.isOn)
		{
			PlayerPrefs.SetInt("HideTutorials", 1);
			ApplicationModel.hide_tutorials = true;
			PlayerPrefs.Save ();
		}
		else
		{
			PlayerPrefs.SetInt("HideTutorials", 0);
			ApplicationModel.hide_tutorials = false;
			PlayerPrefs.Save ();
		}

		// Goodbye!
		Destroy (gameObject.transform.parent.gameObject);
	}
}
