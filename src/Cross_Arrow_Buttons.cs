/*
 * Shows the left and right camera arrow buttons and forwards their clicks to the cross game
 * controller's Camera_Left and Camera_Right. The whole canvas is hidden while a screen message is
 * pending.
 */
using UnityEngine;

public class Cross_Arrow_Buttons : MonoBehaviour {

	public int game_type;
	private Cross_Game_Controls cross_game;
	private Canvas button_canvas;
	public bool display_buttons = true;

	// Use this for initialization
	void Start () {
		button_canvas = gameObject.GetComponent<Canvas>();
		// The object is found by the name that CrossBoard_Loader gives the spawned controller.
		cross_game = GameObject.Find("CrossGame Controls").GetComponent<Cross_Game_Controls>();

		UnityEngine.UI.Button Left_Button = GameObject.Find ("LeftButton").GetComponent<UnityEngine.UI.Button>();
		UnityEngine.UI.Button Right_Button = GameObject.Find ("RightButton").GetComponent<UnityEngine.UI.Button>();
		
		Left_Button.onClick.AddListener (() => {cross_game.Camera_Left ();});
		Right_Button.onClick.AddListener (() => {cross_game.Camera_Right ();});
	}
	
	// Update is called once per frame
	void Update () {

		// This runs every frame, so any other change to the canvas's enabled state is overwritten
		// on the next frame.
		if(display_buttons && !ApplicationModel.wait_for_screen_message){
			button_canvas.enabled = true;
		} else {
			button_canvas.enabled = false;
		}
	}
}
