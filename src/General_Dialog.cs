/*
 * Shows a one-button message dialog and holds ApplicationModel.wait_for_screen_message true from
 * Start until Close_Dialog destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class General_Dialog : MonoBehaviour {

	public string message = "Hi";
	public string button_message = "Okay";

	void Start () {
		ApplicationModel.wait_for_screen_message = true;
		// Looks up text objects by scene-wide name, so only one such dialog should exist at a
		// time.
		Text message_location = GameObject.Find ("Dialog_Text").GetComponent<Text>();
		message_location.text = message;
		Text button_message_location = GameObject.Find ("Button_Text").GetComponent<Text>();
		button_message_location.text = button_message;
	}
	
	public void Close_Dialog() {
		ApplicationModel.wait_for_screen_message = false;
		Destroy (this.gameObject);
	}
}
