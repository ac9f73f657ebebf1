/*
 * Runs an options screen with four settings, each shown as an On/Off button pair. Start looks up
 * the buttons by GameObject name, wires each button's click to its handler, reads each setting
 * from PlayerPrefs (creating a default when the key is absent) and highlights the matching button.
 * Each handler repaints its pair, saves the new value to PlayerPrefs at once and sets the matching
 * ApplicationModel field. The selected button gets a color multiplier of 1 and the other gets 5.
 * The named GameObjects must exist in the scene before Start runs, or the lookups fail.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameOptions : MonoBehaviour {

	/// <summary>
	/// Buttons are paired by digit: on1/off1 are puck messages, on2/off2 sound, on3/off3 music,
	/// on5/off5 tutorials.
	/// </summary>
	private Button on1, on2, on3, on5, off1, off2, off3, off5;
	private bool on1_state, on2_state, on3_state, on5_state, off1_state, off2_state, off3_state, off5_state;
	private EventSystem es;

	/// <summary>
	/// Scratch value reused for each of the four PlayerPrefs reads in Start.
	/// </summary>
	private int message_state;

	void Start () {
		// GameObject.Find matches by exact name, so renaming any of these scene objects breaks the
		// lookup that follows.
		es = GameObject.Find ("EventSystem").GetComponent<EventSystem> ();

		on1 = GameObject.Find ("On1").GetComponent<Button>();
		on2 = GameObject.Find ("On2").GetComponent<Button>();
		on3 = GameObject.Find ("On3").GetComponent<Button>();
		on5 = GameObject.Find ("On5").GetComponent<Button>();
		off1 = GameObject.Find ("Off1").GetComponent<Button>();
		off2 = GameObject.Find ("Off2").GetComponent<Button>();
		off3 = GameObject.Find ("Off3").GetComponent<Button>();
		off5 = GameObject.Find ("Off5").GetComponent<Button>();

		Debug.Log ("Setting clicks");

		// Lambdas forward to the public handlers, so the same handlers can also be wired in the
		// Inspector.
		on1.onClick.AddListener (()=>{On1_Toggle();});
		off1.onClick.AddListener (()=>{Off1_Toggle();});
		on2.onClick.AddListener (()=>{On2_Toggle();});
		off2.onClick.AddListener (()=>{Off2_Toggle();});
		on3.onClick.AddListener (()=>{On3_Toggle();});
		off3.onClick.AddListener (()=>{Off3_Toggle();});
		on5.onClick.AddListener (()=>{On5_Toggle();});
		off5.onClick.AddListener (()=>{Off5_Toggle();});

		//puck messages
		if (!PlayerPrefs.HasKey ("PostPuckMessages")) {
			PlayerPrefs.SetInt ("PostPuckMessages", 1);
			PlayerPrefs.Save ();
		}
		message_state = PlayerPrefs.GetInt ("PostPuckMessages");

		// Only 0 selects Off; any other stored value, such as 1 or 2, shows On.
		if (message_state == 0) { //second option selected
			ColorBlock cb = on1.colors;
			cb.colorMultiplier = 5f;
			on1.colors = cb;
			on1_state = false;
			off1_state = true;
			ColorBlock cb1 = off1.colors;
			cb1.colorMultiplier = 1f;
			off1.colors = cb1;
		} else { //first option selected
			ColorBlock cb = on1.colors;
			cb.colorMultiplier = 1f;
			on1.colors = cb;
			on1_state = true;
			off1_state = false;
			ColorBlock cb1 = off1.colors;
			cb1.colorMultiplier = 5f;
			off1.colors = cb1;
		}
		//sound
		if (!PlayerPrefs.HasKey ("GameSound")) {
			PlayerPrefs.SetInt ("GameSound", 1);
			PlayerPrefs.Save ();
		}
		message_state = PlayerPrefs.GetInt ("GameSound");

		if (message_state == 0) { //second option selected
			ColorBlock cb = on2.colors;
			cb.colorMultiplier = 5f;
			on2.colors = cb;
			on2_state = false;
			off2_state = true;
			ColorBlock cb1 = off2.colors;
			cb1.colorMultiplier = 1f;
			off2.colors = cb1;
		} else { //first option selected
			ColorBlock cb = on2.colors;
			cb.colorMultiplier = 1f;
			on2.colors = cb;
			on2_state = true;
			off2_state = false;
			ColorBlock cb1 = off2.colors;
			cb1.colorMultiplier = 5f;
			off2.colors = cb1;
		}
		//music
		if (!PlayerPrefs.HasKey ("GameMusic")) {
			PlayerPrefs.SetInt ("GameMusic", 1);
			PlayerPrefs.Save ();
		}
		message_state = PlayerPrefs.GetInt ("GameMusic");

		if (message_state == 0) { //second option selected
			ColorBlock cb = on3.colors;
			cb.colorMultiplier = 5f;
			on3.colors = cb;
			on3_state = false;
			off3_state = true;
			ColorBlock cb1 = off3.colors;
			cb1.colorMultiplier = 1f;
			off3.colors = cb1;
		} else { //first option selected
			ColorBlock cb = on3.colors;
			cb.colorMultiplier = 1f;
			on3.colors = cb;
			on3_state = true;
			off3_state = false;
			ColorBlock cb1 = off3.colors;
			cb1.colorMultiplier = 5f;
			off3.colors = cb1;
		}
		//tutorial
		if (!PlayerPrefs.HasKey ("HideTutorials")) {
			PlayerPrefs.SetInt ("HideTutorials", 0);
			PlayerPrefs.Save ();
		}
		message_state = PlayerPrefs.GetInt ("HideTutorials");

		if (message_state == 1) { //second option selected
			ColorBlock cb = on5.colors;
			cb.colorMultiplier = 5f;
			on5.colors = cb;
			on5_state = false;
			off5_state = true;
			ColorBlock cb1 = off5.colors;
			cb1.colorMultiplier = 1f;
			off5.colors = cb1;
		} else { //first option selected
			ColorBlock cb = on5.colors;
			cb.colorMultiplier = 1f;
			on5.colors = cb;
			on5_state = true;
			off5_state = false;
			ColorBlock cb1 = off5.colors;
			cb1.colorMultiplier = 5f;
			off5.colors = cb1;
		}
	}

	/// <summary>
	/// Each handler sets both buttons of its pair, so exactly one shows the multiplier of 1
	/// whatever was highlighted before.
	/// </summary>
	public void On1_Toggle() {
		ColorBlock cb = on1.colors;
		cb.colorMultiplier = 1f;
		on1.colors = cb;
		on1_state = true;
		ColorBlock cb1 = off1.colors;
		cb1.colorMultiplier = 5f;
		off1.colors = cb1;
		off1_state = false;

		// Saving right away keeps the stored value in step with the highlighted button even if the
		// scene is left without another save.
		PlayerPrefs.SetInt ("PostPuckMessages", 1);
		PlayerPrefs.Save ();
		ApplicationModel.post_puck_messages = true;
	}
	public void Off1_Toggle() {
		ColorBlock cb = on1.colors;
		cb.colorMultiplier = 5f;
		on1.colors = cb;
		on1_state = false;
		ColorBlock cb1 = off1.colors;
		cb1.colorMultiplier = 1f;
		off1.colors = cb1;
		off1_state = true;
		
		PlayerPrefs.SetInt ("PostPuckMessages", 0);
		PlayerPrefs.Save ();
		ApplicationModel.post_puck_messages = false;
		ApplicationModel.post_puck_messages = false;

	}
	public void On2_Toggle() {
		ColorBlock cb = on2.colors;
		cb.colorMultiplier = 1f;
		on2.colors = cb;
		on2_state = true;
		ColorBlock cb1 = off2.colors;
		cb1.colorMultiplier = 5f;
		off2.colors = cb1;
		off2_state = false;

		PlayerPrefs.SetInt ("GameSound", 1);
		PlayerPrefs.Save ();
		ApplicationModel.game_sound = true;
	}
	public void Off2_Toggle() {
		ColorBlock cb = on2.colors;
		cb.colorMultiplier = 5f;
		on2.colors = cb;
		on2_state = false;
		ColorBlock cb1 = off2.colors;
		cb1.colorMultiplier = 1f;
		off2.colors = cb1;
		off2_state = true;

		PlayerPrefs.SetInt ("GameSound", 0);
		PlayerPrefs.Save ();
		ApplicationModel.game_sound = false;
	}
	public void On3_Toggle() {
		ColorBlock cb = on3.colors;
		cb.colorMultiplier = 1f;
		on3.colors = cb;
		on3_state = true;
		ColorBlock cb1 = off3.colors;
		cb1.colorMultiplier = 5f;
		off3.colors = cb1;
		off3_state = false;

		PlayerPrefs.SetInt ("GameMusic", 1);
		PlayerPrefs.Save ();
		ApplicationModel.game_music = true;
	}
	public void Off3_Toggle() {
		ColorBlock cb = on3.colors;
		cb.colorMultiplier = 5f;
		on3.colors = cb;
		on3_state = false;
		ColorBlock cb1 = off3.colors;
		cb1.colorMultiplier = 1f;
		off3.colors = cb1;
		off3_state = true;

		PlayerPrefs.SetInt ("GameMusic", 0);
		PlayerPrefs.Save ();
		ApplicationModel.game_music = false;

	}
	public void On5_Toggle() {
		ColorBlock cb = on5.colors;
		cb.colorMultiplier = 1f;
		on5.colors = cb;
		on5_state = true;
		ColorBlock cb1 = off5.colors;
		cb1.colorMultiplier = 5f;
		off5.colors = cb1;
		off5_state = false;

		// Stores the inverse: choosing On5 writes HideTutorials 0 and sets hide_tutorials false.
		PlayerPrefs.SetInt ("HideTutorials", 0);
		PlayerPrefs.Save ();
		ApplicationModel.hide_tutorials = false;
	}
	public void Off5_Toggle() {
		ColorBlock cb = on5.colors;
		cb.colorMultiplier = 5f;
		on5.colors = cb;
		on5_state = false;
		ColorBlock cb1 = off5.colors;
		cb1.colorMultiplier = 1f;
		off5.colors = cb1;
		off5_state = true;
		
		PlayerPrefs.SetInt ("HideTutorials", 1);
		PlayerPrefs.Save ();
		ApplicationModel.hide_tutorials = true;
	}
	public void Back_Button() {
		// Loads the scene by name through the older Application.LoadLevel API.
		Application.LoadLevel ("Resized");
	}
	public void Reset_PlayerPrefs() {
		// Removes every PlayerPrefs key, not only the four shown here; the next Start on this
		// screen writes the defaults again.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
	}
}
