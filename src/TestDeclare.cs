/*
 * Builds a sample exclamation at start: two texts from the GUI/Exclaim prefab, "Great" and
 * "Shot!", each with a Timed_Eraser set to make confetti, plus a GUI/Exclaim_Back panel. The two
 * texts share every setting apart from their words, colours and y_offset. Update does nothing.
 */
using UnityEngine;

public class TestDeclare : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The cast needs the loaded resource to be a GameObject prefab, and Exclaim_Generator is
		// looked up in its children rather than on the root.
		GameObject gui_ex1 = (GameObject) Instantiate (Resources.Load("GUI/Exclaim"));
		gui_ex1.name = "Ex1";
		Timed_Eraser mytime = gui_ex1.AddComponent<Timed_Eraser>();
		mytime.make_confetti = true;
		
		Exclaim_Generator exc1 = gui_ex1.GetComponentInChildren<Exclaim_Generator>();
		exc1.exclamation_string = "Great";
		exc1.char_space = 59;
		exc1.fade_in = true;
		exc1.text_alpha_speed = 1;
		exc1.stagger = true;
		exc1.stagger_time = 0.2f;
		exc1.delay = true;
		exc1.delay_timer = 1;
		exc1.rotate_x = false;
		exc1.rotate_y = false;
		exc1.rotate_z = false;
		exc1.y_offset = 50;
		exc1.text_col = new Color(1,0,0,255);
		exc1.text_back_col = new Color(0,0,1,255);
		exc1.z_begin = -580;
		exc1.z_end = 0;
		exc1.ourfontsize = 120;
		exc1.fraction_increase = 1;
		exc1.fontname = "carbonblack";
		
		
		GameObject gui_ex2 = (GameObject) Instantiate (Resources.Load("GUI/Exclaim"));
		gui_ex2.name = "Ex2";
		gui_ex2.AddComponent<Timed_Eraser> ();
		mytime = gui_ex2.AddComponent<Timed_Eraser> ();
		mytime.make_confetti = true;
		
		Exclaim_Generator exc2 = gui_ex2.GetComponentInChildren<Exclaim_Generator>();
		exc2.exclamation_string = "Shot!";
		exc2.char_space = 59;
		exc2.fade_in = true;
		exc2.text_alpha_speed = 1;
		exc2.stagger = true;
		exc2.stagger_time = 0.2f;
		exc2.delay = true;
		exc2.delay_timer = 1;
		exc2.rotate_x = false;
		exc2.rotate_y = false;
		exc2.rotate_z = false;
		exc2.y_offset = -50;
		exc2.text_col = new Color(1,1,0,255);
		exc2.text_back_col = new Color(0,1,1,255);
		exc2.z_begin = -580;
		exc2.z_end = 0;
		exc2.ourfontsize = 120;
		exc2.fraction_increase = 1;
		exc2.fontname = "carbonblack";
		
		GameObject gui_ex3 = (GameObject)Instantiate(Resources.Load("GUI/Exclaim_Back"));
		
		// The panel is configured through Exclaim_Back_Script, with a sprite loaded from
		// GUI/Backgrounds/box5 and the same one-second delay as the texts.
		Exclaim_Back_Script bscr = gui_ex3.GetComponent<Exclaim_Back_Script>();
		bscr.background_image = Resources.Load<Sprite>("GUI/Backgrounds/box5");
		bscr.background_scale = new Vector2(3,2);
		bscr.delay = true;
		bscr.delaytimer = 1.0f;
		bscr.stretch_x = true;
		bscr.stretch_y = true;
		bscr.stretch_speed = 1.5f;
		bscr.bounce = true;
		bscr.bounce_percent = 0.1f;
		bscr.bounce_speed = 10.0f;
		bscr.bounce_calm_speed = 0.02f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
