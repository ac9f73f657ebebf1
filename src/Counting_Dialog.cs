/*
 * Counts three scores up on a dialog one after another, each over about five ticks of 0.1 seconds.
 * Each tick plays a blip and swells the font. num1, num2 and num3 are stage flags (0 waiting, 1
 * counting, 2 done), and finishing one stage sets the next to 1 within the same tick.
 * ApplicationModel.wait_for_screen_message stays true from Start until Close_Dialog destroys the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counting_Dialog : MonoBehaviour {
	
	public string message = "Hi";
	public string button_message = "Okay";
	
	public string s1_t = "Score:";
	public string s2_t = "Score:";
	public string s3_t = "Score:";
	
	public int s1_s = 130;
	public int s2_s = 10000;
	public int s3_s = 10000;
	
	private Text score1_score;
	private Text score2_score;
	private Text score3_score;
	
	private float num_timer;
	private float num_timer_delay = 0.1f;
	public float num_timer_increase;
	private float number_display_time = 0.5f;

	private int num1;
	private int num2;
	private int num3;

	private int sum1;
	private int sum2;
	private int sum3;
	
	public float font_size;
	
	public bool sound = true;
	
	private AudioSource audio_s;
	private AudioClip audio_c;

	

	// Use this for initialization
	void Start () {
		
		audio_s = this.gameObject.AddComponent<AudioSource>();
		audio_c = Resources.Load("Sounds/Blip") as AudioClip;
		audio_s.clip = audio_c;
		audio_s.playOnAwake = false;
		
		
		ApplicationModel.wait_for_screen_message = true;
		
		Text message_location = GameObject.Find("Dialog_Text").GetComponent<Text>();
		message_location.text = message;
		Text button_message_location = GameObject.Find("Button_Text").GetComponent<Text>();
		button_message_location.text = button_message;
		
		score1_score = GameObject.Find("Score1_Score").GetComponent<Text>();
		score2_score = GameObject.Find("Score2_Score").GetComponent<Text>();
		score3_score = GameObject.Find("Score3_Score").GetComponent<Text>();
		
		// The step per tick is a fifth of the target, since 0.5 / 0.1 = 5 ticks; a target of 130
		// gives 26 per tick.
		num_timer_increase = (s1_s)/(number_display_time/num_timer_delay);
		
		// The first tick comes after 0.05 seconds, and num1 = 1 starts the first stage.
		num_timer = 0.05f;
		num1 = 1;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		num_timer-= Time.deltaTime;
		if (num_timer<0) {

			num_timer = num_timer_delay;
			
			if(num1 == 1) {
				
				if (ApplicationModel.game_sound) {
					audio_s.Play();
					// Pitch rises 0.1 per tick across all three stages and is never reset.
					audio_s.pitch = audio_s.pitch + 0.1f;
				}
				
				// At least 1 per tick, so a score under 5 still finishes counting.
				sum1 += Mathf.Max(1, (int)num_timer_increase);
				
				font_size = (float)sum1/(float)s1_s;
				
				if (font_size < 0.5f) {
					// The size grows from 32 to 62 at the halfway point, then shrinks back to 52.
					score1_score.fontSize = 52 + (int)Mathf.Lerp(-20, 40, font_size);
				} else {
				 	score1_score.fontSize = 52 + (int)Mathf.Lerp(20, 0, font_size);
				}
				
				// Strictly greater: 130 counts 26, 52, 78, 104, 130, then 156 on the sixth tick,
				// which is clamped back to 130 and ends the stage.
				if (sum1 > s1_s ) {
					sum1 = s1_s;
					num1 = 2;
					num2 = 1;
					
					num_timer_increase = (s2_s)/(number_display_time/num_timer_delay);
					font_size = 0.0f;
				}
			}
			
			if(num2 == 1) {
				
				if (ApplicationModel.game_sound) {
					audio_s.Play();
					audio_s.pitch = audio_s.pitch + 0.1f;
				}
				
				sum2 += Mathf.Max(1, (int)num_timer_increase);
				
				font_size = (float)sum2/(float)s2_s;
				if (font_size < 0.5f) {
					score2_score.fontSize = 52 + (int)Mathf.Lerp(-20, 40, font_size);
				} else {
					score2_score.fontSize = 52 + (int)Mathf.Lerp(20, 0, font_size);
				}
				
				if (sum2 > s2_s ) {
					sum2 = s2_s;
					num2 = 2;
					num3 = 1;
					
					num_timer_increase = (s3_s)/(number_display_time/num_timer_delay);
					font_size = 0.0f;
				}
			}
			
			
			if(num3 == 1) {
				
				if (ApplicationModel.game_sound) {
					audio_s.Play();
					audio_s.pitch = audio_s.pitch + 0.1f;
				}
				
				sum3 += Mathf.Max(1, (int)num_timer_increase);
				
				font_size = (float)sum3/(float)s3_s;
				if (font_size < 0.5f) {
					score3_score.fontSize = 52 + (int)Mathf.Lerp(-20, 40, font_size);
				} else {
					score3_score.fontSize = 52 + (int)Mathf.Lerp(20, 0, font_size);
				}
				
				if (sum3 > s3_s ) {
					sum3 = s3_s;
					num3 = 2;
					// The last stage stops the blip, and the sums stay at their targets.
					audio_s.Stop();
				}
			}
			
		}
		
		
		
		// Written every frame, so each label shows 0 until its stage begins.
		score1_score.text = sum1.ToString();
		score2_score.text = sum2.ToString();
		score3_score.text = sum3.ToString();
		
	}
	
	public void Close_Dialog() {
		
		ApplicationModel.wait_for_screen_message = false;
		Destroy(this.gameObject);
		
	}
	
}
