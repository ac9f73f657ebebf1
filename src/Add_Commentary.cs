/*
 * Shows one animated on-screen comment and then removes it. Start fills five phrase pools and
 * calls Make_Comment once with comment_level. Make_Comment picks a phrase, splits it into two
 * lines and spawns two Exclaim text objects plus a background through Open_Commentary, and
 * optionally spawns a sound object. Update then waits three seconds, or until a touch, before
 * flagging the spawned pieces for deletion and destroying its own object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Add_Commentary : MonoBehaviour {

	/// <summary>
	/// Phrase pools for levels 1 to 5. Each is filled in Start and read with a uniform random
	/// index. A '|' inside a phrase marks where Make_Comment splits it into two lines.
	/// </summary>
	List<string> comments;
	List<string> medium_comments;
	List<string> low_comments;
	List<string> bad_comments;
	List<string> terrible_comments;
	/// <summary>
	/// Kept after Open_Commentary so that Update can flag both text rows and the background for
	/// deletion.
	/// </summary>
	Exclaim_Generator e1;
	Exclaim_Generator e2;
	Exclaim_Back_Script b1;

	/// <summary>
	/// Sound name handed to the spawned Play_My_Sound object; the value "NONE" skips the sound
	/// entirely.
	/// </summary>
	public string filename = "ModerateClapping";
	/// <summary>
	/// Read only once, when Start calls Make_Comment, so it must be set before Start runs.
	/// Make_Comment also accepts -1, which gives the fixed text "Get Ready!".
	/// </summary>
	public int comment_level = 1;	// 1 = positive, scoring  2 = moderate  3= low, not scoring  4 -5 = descriptive words     6 = hanger   7 = super hanger
	/// <summary>
	/// Seconds the commentary stays up before Update removes it.
	/// </summary>
	float timer = 3.0f;

	// Use this for initialization
	void Start () {

		// scoring
		comments = new List<string> ();
		comments.Add ("Great shot!");
		comments.Add ("Sheer genius!");
		comments.Add ("Just brilliant!");
		comments.Add ("Very nice!");
		comments.Add ("Cool skill!");
		comments.Add ("Very tasty!");
		comments.Add ("Top talent");
		comments.Add ("Show business!");
		comments.Add ("Really grooving!");
		comments.Add ("Top cheese!");
		comments.Add ("Outrageous talent!");
		comments.Add ("Puck King!");
		comments.Add ("Holy wow!");
		comments.Add ("That's masterful!");
		comments.Add ("Hot stuff!");
		comments.Add ("Getting|the hang!");
		comments.Add ("Simply amazing!");
		comments.Add ("That was beautiful!");
		comments.Add ("Really outstanding!");
		comments.Add ("Top shot!");
		comments.Add ("Fine play!");
		comments.Add ("Puck master!");
		comments.Add ("You're in|the groove!");
		comments.Add ("What talent!");
		comments.Add ("Shuffle god!");
		comments.Add ("You make|us happy!");
		comments.Add ("World class!");
		comments.Add ("Total class!");
		comments.Add ("Smoking!");
		comments.Add ("Greased goodness!");
		comments.Add ("Hot Trotting!");

		medium_comments = new List<string> ();
		medium_comments.Add ("Not bad...");
		medium_comments.Add ("Pretty good.");
		medium_comments.Add ("Nice puck!");
		medium_comments.Add ("Well played.");
		medium_comments.Add ("Good placement.");
		medium_comments.Add ("Solid play.");
		medium_comments.Add ("Almost brilliant.");

		low_comments = new List<string> ();
		low_comments.Add ("Just credible.");
		low_comments.Add ("Barely scored.");
		low_comments.Add ("Must do better.");
		low_comments.Add ("Just counts...");
		low_comments.Add ("In the zone.");
		low_comments.Add ("Meh...");
		low_comments.Add ("Almost acceptable.");
		low_comments.Add ("Not terrible!");
		low_comments.Add ("Sort of... okay.");
		low_comments.Add ("Passable.");

		bad_comments = new List<string> ();
		bad_comments.Add ("Pretty bad!");
		bad_comments.Add ("Just lousy.");
		bad_comments.Add ("Worst yet!");
		bad_comments.Add ("Worst shot|ever!");
		bad_comments.Add ("You're rubbish!");
		bad_comments.Add ("Not good...");
		bad_comments.Add ("Are you trying?");
		bad_comments.Add ("Open your eyes!");
		bad_comments.Add ("Try again!");
		bad_comments.Add ("No score!");
		bad_comments.Add ("Pretty rubbish!");

		terrible_comments = new List<string> ();
		terrible_comments.Add ("Plain bad!");
		terrible_comments.Add ("Rubbish!");
		terrible_comments.Add ("Give up|now!");
		terrible_comments.Add ("In the|dog house!");
		terrible_comments.Add ("Gutter dweller!");
		terrible_comments.Add ("It hurts|the eyes!");
		terrible_comments.Add ("The horror!|The horror!");
		terrible_comments.Add ("It stinks!");
		terrible_comments.Add ("Lousy!|Very lousy!");
		terrible_comments.Add ("Pathetic!");
		terrible_comments.Add ("Abject failure!");
		terrible_comments.Add ("Feeble!");
		terrible_comments.Add ("Deplorable stuff.");
		terrible_comments.Add ("Woeful!");
		terrible_comments.Add ("You make|angels cry!!");
		terrible_comments.Add ("Like toothache!");
		terrible_comments.Add ("Nasty to|look at.");
		terrible_comments.Add ("Adults only...");
		terrible_comments.Add ("Incompetent...");
		terrible_comments.Add ("Every one|a loser...");
		terrible_comments.Add ("Seek help...");
		terrible_comments.Add ("Are you|drinking?");
		terrible_comments.Add ("Recalibrate|your brain.");
		terrible_comments.Add ("Cruelty|to pucks.");

		// The lists must already be filled here, since the random cases index into them.
		Make_Comment (comment_level);
	}

	void Make_Comment(int comment_type)
	{
		// Raised on every call, before any message is chosen; this method never clears it.
		ApplicationModel.wait_for_screen_message = true;
		int index = 0;
		string message = string.Empty;

		// A value with no case leaves message empty, and it then falls to the last branch below.
		switch (comment_type) 
		{
		case -1:
			message = "Get Ready!";
			break;

		case 1:
			// Integer Range excludes its upper bound, so index runs from 0 to Count-1 and stays
			// inside the list.
			index = UnityEngine.Random.Range (0,comments.Count);
			message = comments [index];
			break;

		case 2:
			index = UnityEngine.Random.Range (0,medium_comments.Count);
			message = medium_comments [index];
			break;

		case 3:
			index = UnityEngine.Random.Range (0,low_comments.Count);
			message = low_comments [index];
			break;

		case 4:
			index = UnityEngine.Random.Range (0,bad_comments.Count);
			message = bad_comments [index];
			break;
		
		case 5:
			index = UnityEngine.Random.Range (0,terrible_comments.Count);
			message = terrible_comments [index];
			break;

		case 6:
			message = "Hanger !!!!";
			break;
		
		case 7:
			message = "Super Hanger!";
			break;
		}

		string str1;
		string str2;

		// Split priority is an explicit '|' first, then the last space, then the whole message on
		// line one. For example, "Give up|now!" gives "Give up" and "now!".
		if (message.Contains ("|")) 
		{
			int last_space = message.LastIndexOf ("|");
			str1 = message.Substring (0, last_space);
			str2 = message.Substring (last_space + 1, (message.Length) - (last_space + 1));
		} 
		else if (message.Contains (" ")) 
		{
			// For "Great shot!" the last space is at 5, giving "Great" and " shot!", and Trim
			// below turns the second into "shot!". All but the last word stay on line one, so
			// "Sort of... okay." becomes "Sort of..." and "okay.".
			int last_space = message.LastIndexOf (" ");
			str1 = message.Substring (0, last_space);
			str2 = message.Substring (last_space, (message.Length) - last_space);
		} 
		else 
		{
			// Single words such as "Smoking!" get a filler second line, so both text rows have
			// something to show.
			str1 = message;
			str2 = "!!!!!!!!";
		}

		Open_Commentary (str1.Trim (), str2.Trim());

		if (filename != "NONE") 
		{
			// The sound object is a separate root object, so the Destroy call in Update does not
			// remove it.
			GameObject sound = (GameObject)Instantiate (Resources.Load ("Play_My_Sound"));
			sound.GetComponent<Play_My_Sound> ().sound_name = filename;
		}
	}

	/// <summary>
	/// The two text rows share most settings. They differ in character spacing, vertical offset
	/// (+50 above, -50 below) and colour, and each row rotates on its own random set of axes.
	/// </summary>
	void Open_Commentary(string line1, string line2)
	{
		// Make Exclaim 1

		GameObject exclaim_1 = (GameObject)Instantiate (Resources.Load ("GUI/Exclaim"));
		exclaim_1.name = "Ex1";
		e1 = exclaim_1.GetComponentInChildren<Exclaim_Generator> ();
		e1.exclamation_string = line1;
		e1.char_space = 70.0f;
		e1.fade_in = true;
		e1.text_alpha_speed = 1.0f;
		e1.stagger = true;
		e1.stagger_time = 0.2f;
		e1.delay = true;
		e1.delay_timer = 1.0f;
		e1.rotate_x = Random_Bool ();
		e1.rotate_y = Random_Bool ();
		e1.rotate_z = Random_Bool ();
		e1.y_offset = 50.0f;


		// Line one gets a random colour. If all three channels fall below 0.3, for example (0.1,
		// 0.2, 0.1), green is redrawn in 0.4 to 1 and blue in 0.7 to 1, so the text is never
		// near-black.
		float red = UnityEngine.Random.Range (0.0f, 1.0f);
		float green = UnityEngine.Random.Range (0.0f, 1.0f);
		float blue = UnityEngine.Random.Range (0.0f, 1.0f);

		if (red < 0.3f && green < 0.3f && blue < 0.3f) 
		{
			green = UnityEngine.Random.Range (0.4f, 1.0f);
			blue = UnityEngine.Random.Range (0.7f, 1.0f);
		}

		e1.text_col = new Color (red, green, blue, 0.1f * 2550.0f);
		e1.text_back_col = new Color (0.0f, 0.0f, 1.0f, 0.1f * 2550.0f);
		e1.z_begin = -580.0f;
		e1.z_end = 0.0f;
		e1.ourfontsize = 120;
		e1.fraction_increase = 1.0f;
		e1.fontname = "carbonblack";

		// Make Exclaim 2

		GameObject exclaim_2 = (GameObject)Instantiate (Resources.Load ("GUI/Exclaim"));
		exclaim_2.name = "Ex2";
		e2 = exclaim_2.GetComponentInChildren<Exclaim_Generator> ();
		e2.exclamation_string = line2;
		e2.char_space = 59.0f;
		e2.fade_in = true;
		e2.text_alpha_speed = 1.0f;
		e2.stagger = true;
		e2.stagger_time = 0.2f;
		e2.delay = true;
		e2.delay_timer = 1.0f;
		e2.rotate_x = Random_Bool ();
		e2.rotate_y = Random_Bool ();
		e2.rotate_z = Random_Bool ();
		e2.y_offset = -50.0f;
		e2.text_col = new Color (1.0f, 1.0f, 0.0f, 0.1f * 2550.0f);
		e2.text_back_col = new Color (0.0f, 1.0f, 1.0f, 0.1f * 2550.0f);
		e2.z_begin = -580.0f;
		e2.z_end = 0.0f;
		e2.ourfontsize = 120;
		e2.fraction_increase = 1.0f;
		e2.fontname = "carbonblack";

		// Make background

		GameObject exclaim_back = (GameObject)Instantiate (Resources.Load ("GUI/Exclaim_Back"));
		b1 = exclaim_back.GetComponent<Exclaim_Back_Script> ();
		// Integer Range(0, 5) yields 0 to 4, so one of box0 to box4 is loaded.
		b1.background_image = Resources.Load<Sprite> ("GUI/Backgrounds/box" + UnityEngine.Random.Range (0, 5).ToString ());

		b1.background_scale = new Vector3 (3.0f, 2.0f, 0.0f);
		b1.delay = true;
		b1.delaytimer = 1.0f;
		b1.stretch_x = true;
		b1.stretch_y = true;
		b1.stretch_speed = 1.5f;
		b1.bounce = true;
		b1.bounce_percent = 0.1f;
		b1.bounce_speed = 10.0f;
		b1.bounce_calm_speed = 0.02f;
	}

	// Update is called once per frame
	void Update () {

		// The timer counts down only while it is positive. A touch ends the commentary early at
		// any point.
		if (timer > 0.0f) {
			timer -= Time.deltaTime;
		}

		if (timer < 0.0f || Input.touchCount > 0) {
			// The spawned pieces are flagged rather than destroyed here; only this controller's
			// own object is destroyed directly.
			e1.delete_flag = true;
			e2.delete_flag = true;
			b1.delete_flag = true;
			Destroy (this.gameObject);
		}
	}

	/// <summary>
	/// Integer Range(0, 2) returns 0 or 1, so each rotation axis is picked with even odds.
	/// </summary>
	bool Random_Bool()
	{
		if (UnityEngine.Random.Range (0, 2) == 0)
			return true;
		else
			return false;
	}
}
