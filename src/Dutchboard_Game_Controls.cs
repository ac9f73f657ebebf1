using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a game of Dutch sjoelen: pucks are thrown one at a time, then the pucks resting in the four
/// gates are scored. Against the computer, the computer then throws as many onto a cleared board
/// and the higher score wins; in challenge mode the score must reach challenge_score.
/// </summary>
public class Dutchboard_Game_Controls : MonoBehaviour {

	public bool challenge_mode;
	public int challenge_score;
	public int challenge_actual_level = -1;
	public int challenge_pucks;
	public string challenge_desc;
	public string challenge_achievement = "NULL";

	public GameObject sense_menu;

	// One slot per puck of a turn
	public Vector3[] puck_positions;
	public int[] pucks_to_throw;
	public float[] puck_times;
	public bool next_puck;

	private DutchPuck_Controller[] pucks_in_play;
	private int puck_count;
	private int count_index = -1;

	private bool computer_turn;
	private bool game_over;
	private int player_score;
	private int computer_score;

	private Text red_text;
	private Text blue_text;
	private Text red_matchtext;
	private Text blue_matchtext;
	private Text red_roundtext;
	private Text blue_roundtext;

	private bool end_game_dialog;
	private General_YesNo_Dialog yesno_dialog;

	// Gate values, Zone1 to Zone4
	private int[] gate_values = new int[] {2, 3, 4, 1};

	// Use this for initialization
	void Start () {

		GameObject.Find("Main Camera").GetComponent<Camera_Controller>().dutchboard = true;

		if (challenge_mode){
			puck_count = challenge_pucks;
		}else{
			puck_count = 30;
		}

		puck_positions = new Vector3[puck_count];
		pucks_to_throw = new int[puck_count];
		puck_times = new float[puck_count];
		pucks_in_play = new DutchPuck_Controller[puck_count];

		red_text = GameObject.Find("Red_Score").GetComponent<Text>();
		blue_text = GameObject.Find("Blue_Score").GetComponent<Text>();
		red_matchtext = GameObject.Find("Red_Match").GetComponent<Text>();
		blue_matchtext = GameObject.Find("Blue_Match").GetComponent<Text>();
		red_roundtext = GameObject.Find("Red_Round").GetComponent<Text>();
		blue_roundtext = GameObject.Find("Blue_Round").GetComponent<Text>();

		Canvas scoreboard_interface = GameObject.Find("Score_GUI").GetComponentInChildren<Canvas>();
		scoreboard_interface.enabled = true;

		ApplicationModel.wait_for_screen_message = false;

		if (challenge_mode){
			GameObject display_challenge_box = (GameObject)Instantiate(Resources.Load("General_Dialog"));
			display_challenge_box.GetComponent<General_Dialog>().message = challenge_desc;
			display_challenge_box.GetComponent<General_Dialog>().button_message = "Let's go!";
		}

		next_puck = true;
	}

	// Update is called once per frame
	void Update () {

		// A puck that has bounced back destroys itself and leaves the board
		for (int i = 0; i < puck_count; i++){
			if (pucks_in_play[i] != null){
				pucks_to_throw[i] = 1;
			}else{
				pucks_to_throw[i] = 0;
			}
		}

		if (!game_over){

			// The computer's puck is thrown once its own Start has run
			if (computer_turn && count_index >= 0 && pucks_in_play[count_index] != null && !pucks_in_play[count_index].has_been_throw){
				pucks_in_play[count_index].ai_throw = true;
			}

			if (next_puck && !ApplicationModel.wait_for_screen_message){
				next_puck = false;

				if (count_index + 1 < puck_count){
					count_index++;
					Load_Puck(count_index);
				}else{
					End_Of_Turn();
				}
			}

			Update_Score_Text();

		}else if (end_game_dialog){

			if (yesno_dialog.yes_feedback){
				yesno_dialog.Close_Dialog();
				end_game_dialog = false;
				Reset_Challenge();
			}else if (yesno_dialog.no_feedback){
				yesno_dialog.Close_Dialog();
				end_game_dialog = false;

				ApplicationModel.go_to_challenge_screen = true;
				Application.LoadLevel("Resized");
			}
		}
	}

	private void Load_Puck(int index){
		GameObject load_puck = (GameObject)Instantiate(Resources.Load("DutchPuck"));
		load_puck.name = "DutchPuck " + index.ToString();

		pucks_in_play[index] = load_puck.GetComponent<DutchPuck_Controller>();
		pucks_in_play[index].puck_id = index;
		pucks_in_play[index].our_game = this;
		pucks_to_throw[index] = 1;
	}

	// All pucks of this turn have come to rest
	private void End_Of_Turn(){

		int score = Calculate_Score();

		if (challenge_mode){
			player_score = score;
			Check_Challenge();
		}else if (!computer_turn){
			player_score = score;

			// The computer throws as many pucks onto a cleared board
			Clear_Board();
			computer_turn = true;
			next_puck = true;
		}else{
			computer_score = score;
			game_over = true;

			if (player_score > computer_score){
				ApplicationModel.victory_message = 1;
			}else{
				ApplicationModel.victory_message = 2;
			}
			Application.LoadLevel("VictoryPuck");
		}
	}

	/// <summary>
	/// Sjoelen rules: each gate counts its value for every puck resting in it, Zone1 to Zone4 being
	/// 2, 3, 4 and 1, but every full set of one puck in each gate counts 20 in place of its four
	/// values. A puck in no gate, or flagged no_score_zone, counts nothing.
	/// </summary>
	private int Calculate_Score(){

		int[] in_gate = new int[4];

		for (int i = 0; i < puck_count; i++){
			DutchPuck_Controller puck = pucks_in_play[i];
			if (puck != null && !puck.no_score_zone){
				if (puck.zone1){
					in_gate[0]++;
				}else if (puck.zone2){
					in_gate[1]++;
				}else if (puck.zone3){
					in_gate[2]++;
				}else if (puck.zone4){
					in_gate[3]++;
				}
			}
		}

		int full_sets = Mathf.Min(Mathf.Min(in_gate[0], in_gate[1]), Mathf.Min(in_gate[2], in_gate[3]));
		int score = full_sets * 20;

		for (int gate = 0; gate < 4; gate++){
			score += (in_gate[gate] - full_sets) * gate_values[gate];
		}

		return score;
	}

	private void Check_Challenge(){

		game_over = true;

		GameObject loaded_dialog = (GameObject)Instantiate(Resources.Load("General_YesNo_Dialog"));
		yesno_dialog = loaded_dialog.GetComponent<General_YesNo_Dialog>();
		yesno_dialog.button1_message = "Retry";
		yesno_dialog.button2_message = "Okay";
		end_game_dialog = true;

		if (player_score >= challenge_score){
			yesno_dialog.message = "Congratulations! You passed the challenge!";
			Cross_Game_Controls.Unlock_New_Challenges(challenge_actual_level, challenge_achievement);
		}else{
			yesno_dialog.message = "Target : " + challenge_score.ToString() + "\nScore : " + player_score.ToString() + "\n\nSorry, you failed the challenge! Do you want to try again or just admit defeat?";
		}
	}

	private void Reset_Challenge(){
		Clear_Board();
		player_score = 0;
		game_over = false;
		next_puck = true;
	}

	private void Clear_Board(){
		for (int i = 0; i < puck_count; i++){
			if (pucks_in_play[i] != null){
				Destroy(pucks_in_play[i].gameObject);
			}
			pucks_in_play[i] = null;
			pucks_to_throw[i] = 0;
			puck_positions[i] = Vector3.zero;
			puck_times[i] = 0f;
		}
		count_index = -1;
	}

	private void Update_Score_Text(){
		int pucks_left = puck_count - (count_index + 1);

		if (!computer_turn){
			player_score = Calculate_Score();
		}else{
			computer_score = Calculate_Score();
		}

		if (challenge_mode){
			red_text.text = "Score: ";
			red_matchtext.text = player_score.ToString();
			red_roundtext.text = pucks_left.ToString();
			blue_text.text = "Target: ";
			blue_matchtext.text = challenge_score.ToString();
			blue_roundtext.text = string.Empty;
		}else{
			red_text.text = "Player: ";
			red_matchtext.text = player_score.ToString();
			blue_text.text = "Computer: ";
			blue_matchtext.text = computer_score.ToString();

			if (!computer_turn){
				red_roundtext.text = pucks_left.ToString();
				blue_roundtext.text = string.Empty;
			}else{
				red_roundtext.text = string.Empty;
				blue_roundtext.text = pucks_left.ToString();
			}
		}
	}
}
