/*
 * Fills a text window at start with text_to_display and wires its close button to the main menu's
 * Close_Readable_Main_Menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_Window_Controller : MonoBehaviour {
	
	public string text_to_display = "Hi";
	Scrollbar text_scroll;
	RectTransform box_text;
	Text text_field;
	
	float scroll_value;
	// Use this for initialization
	void Start () {
		Main_Menu_Controls menu = GameObject.Find ("MainMenuControls").GetComponent<Main_Menu_Controls>();
		Button close = GameObject.Find ("Readable_Close_Button").GetComponent<Button>();
		// The listener captures the menu found here, so MainMenuControls must exist when Start
		// runs.
		close.onClick.AddListener(() => {menu.Close_Readable_Main_Menu();});
		text_scroll = GameObject.Find ("TextScrollbar").GetComponent<Scrollbar>();
		box_text = GameObject.Find ("Text_Panel").GetComponent<RectTransform>();
		text_field = GameObject.Find ("Box_Text").GetComponent<Text> ();
		text_field.text = text_to_display;
		scroll_value = text_scroll.value;
	}

	// Used in the instructions screen Back button to then load the main menu
	public void Back()
	{
		Application.LoadLevel ("Resized");
	}
}
