/*
 * Shows a two-button dialog that records which button was pressed and keeps
 * ApplicationModel.wait_for_screen_message true until Close_Dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class General_YesNo_Dialog : MonoBehaviour {

	/// <summary>
	/// Set by the button handlers and never cleared here.
	/// </summary>
	public bool yes_feedback;
	public bool no_feedback;

	public string message = "Hi";
	public string button1_message = "Okay";
	public string button2_message = "Okay";

	void Start () {
		ApplicationModel.wait_for_screen_message = true;
		Text message_location = GameObject.Find ("Dialog_Text").GetComponent<Text>();
		message_location.text = message;
		Text button1_message_location = GameObject.Find ("Button1_Text").GetComponent<Text>();
		button1_message_location.text = button1_message;
		Text button2_message_location = GameObject.Find ("Button2_Text").GetComponent<Text>();
		button2_message_location.text = button2_message;
	}

	/// <summary>
	/// Only raises the flag; the dialog stays open until Close_Dialog is called.
	/// </summary>
	public void Yes_Option() {
		yes_feedback = true;
	}
	public void No_Option() {
		no_feedback = true;
	}
	
	public void Close_Dialog() {
		ApplicationModel.wait_for_screen_message = false;
		Destroy (this.gameObject);
	}
}
