/*
 * Runs a two-player puck game turn by turn and keeps its score. Update spawns one puck at a time,
 * alternating red and blue, each time the public next_slider flag is true. Every 0.5 seconds it
 * rescores the pucks already thrown. Scoring sorts a copy of the puck distances, finds the player
 * whose puck has the largest distance, then counts that player's pucks until it reaches one of the
 * other player's. When the round's four pucks are done, the round leader's points go to the match
 * total, the pucks are destroyed and a new round starts. A match total above 5 ends the game.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour {

	int players = 2;
	int sliders_per_game = 2;
	/// <summary>
	/// Threshold for game over: a match total must exceed this, so 6 points are needed.
	/// </summary>
	int points_per_game = 5;
	int slider_left = 8;
	private bool game_over;
	private int red_match_score;
	private int blue_match_score;
	/// <summary>
	/// Index of the puck in play; -1 before the first spawn, so the first increment gives 0.
	/// </summary>
	private int count_index=-1;
	private float score_update_timer;
	public int red_score;
	public int blue_score;
	private bool round_finished;
	private Text red_text;
	private Text blue_text;

	private int round_slider_count;
	/// <summary>
	/// distance holds each puck's distance by throw order, and sort_distance is the same values
	/// sorted; 9999 marks a puck with no score or no throw yet.
	/// </summary>
	public float[] distance;
	public float[] sort_distance;
	/// <summary>
	/// 1 for red, 2 for blue and -1 for an empty slot, indexed like distance.
	/// </summary>
	public int[] player_puck;
	private Slider_Controller[] sliders_in_play;
	private int current_player;
	public bool next_slider;

	private Camera_Controller camera_control;

	private Main_Menu_Controls main_menu;

	void Start () {
		main_menu = GameObject.Find ("MainMenuControls").GetComponent<Main_Menu_Controls> ();

		// 2 pucks per player times 2 players gives 4 throws per round.
		round_slider_count = sliders_per_game * players;
		red_text = GameObject.Find ("Red_Score").GetComponent<Text> ();
		blue_text = GameObject.Find ("Blue_Score").GetComponent<Text> ();
		red_text.enabled = true;
		blue_text.enabled = true;
		red_text.text = string.Empty;
		blue_text.text = string.Empty;

		//determine distance that each puck landed from zero
		distance = new float[round_slider_count];
		sort_distance = new float[round_slider_count];
		player_puck = new int[round_slider_count]; //track if puck was red or blue
		for (int n = 0; n < distance.Length; n++) {
			distance[n] = 9999;
			sort_distance[n] = 9999;
			player_puck[n] = -1;
		}
		sliders_in_play = new Slider_Controller[sliders_per_game * players];
		camera_control = GameObject.Find ("Main Camera").GetComponent <Camera_Controller>();

		next_slider = true;
		current_player = 1;
		score_update_timer = 0.5f;

		round_finished = false;
	}

	void Update () {
		if (!game_over) {
			if (!round_finished) {
				if (next_slider) {
					next_slider = false;
					count_index += 1;
					// After the fourth puck, count_index reaches 4 and no puck spawns, which
					// triggers the round-end block below.
					if (count_index < round_slider_count) {
						if (current_player == 1) {
							player_puck [count_index] = 1;
							Load_Red_Counter (count_index);
						} else if (current_player == 2) {
							player_puck [count_index] = 2;
							Load_Blue_Counter (count_index);
						}

						// Cycles 1, 2, 1, 2, so red always throws first in each round and turns
						// alternate.
						current_player += 1;
						if (current_player > 2) {
							current_player = 1;
						}
					}
				}

				// Rescoring is throttled to every 0.5 seconds rather than every frame.
				score_update_timer -= Time.deltaTime;
				if (score_update_timer < 0) {
					score_update_timer = 0.5f;
					Calculate_Current_Score ();
				}
			}
			
			if (count_index == round_slider_count) {
				camera_control.end_of_round_reset = true;
				round_finished = true;
				// The round is scored with all of its pucks, the last one included.
				Calculate_Current_Score ();
				// Only the round leader has a nonzero round score, so only that side gains points;
				// a 0–0 round adds 0 to red.
				if (red_score >= blue_score) {
					red_match_score += red_score;
				} else if (blue_score >= red_score) {
					blue_match_score += blue_score;
				}
				
				for (int n = 0; n < player_puck.Length; n++) {
					distance [n] = 9999;
					sort_distance [n] = 9999;
					player_puck [n] = -1;
				}
				
				// Every slot is filled by this point, because one puck is spawned for each index
				// from 0 to 3 before count_index reaches 4.
				for (int n = 0; n < sliders_in_play.Length; n++) {
					Destroy (sliders_in_play [n].gameObject);
					sliders_in_play [n] = null;
				}
				
				count_index = -1;
				round_finished = false;
				next_slider = true;
				red_score = 0;
				blue_score = 0;
				// Example: a red total of 5 keeps play going, while 6 sets game_over.
				if (red_match_score > points_per_game || blue_match_score > points_per_game) {
					game_over = true;
				}
			}
		} else {
			// A tie goes to blue. This branch runs on every frame once game_over is set.
			if (red_match_score > blue_match_score) {
				main_menu.GameOver ("Red wins!");
			} else {
				main_menu.GameOver ("Blue wins!");
			}
		}
		red_text.text = "Red: " + red_match_score.ToString () + "   " + red_score.ToString ();
		blue_text.text = "Blue: " + blue_match_score.ToString () + "   " + blue_score.ToString ();
	}

	/// <summary>
	/// Scores only the indices below count_index, so the puck in play is left out until the next
	/// puck is spawned.
	/// </summary>
	private void Calculate_Current_Score() {
		int temp_score = 0;
		red_score = 0;
		blue_score = 0;
		for (int slider_count = 0; slider_count < count_index; slider_count++) {
			temp_score = Calculate_Puck_Score (slider_count);
			// A puck outside every zone keeps the 9999 marker, so it sorts last and the scoring
			// loops skip it.
			if (temp_score != -1) {
				distance[slider_count] = Calculate_Puck_Distance (slider_count);
				sort_distance[slider_count] = Calculate_Puck_Distance (slider_count);
			} else {
				distance[slider_count] = 9999f;
				sort_distance[slider_count] = 9999f;
			}
		}
		//sort tempararily to determine who is currently winning the round
		Array.Sort (sort_distance);

		int player_leading = Who_Is_Currently_Winning ();
		if (player_leading != -1) {
			if (player_leading == 1) {
				red_score = Get_Score (player_leading);
			}
			if (player_leading == 2) {
				blue_score = Get_Score (player_leading);
			}
		}
	}

	/// <summary>
	/// Walks the sorted distances from largest to smallest and adds zone points for this player's
	/// pucks. It stops at the first puck from the other player. Example: sorted red, red, blue
	/// gives red 2 pucks' worth of points.
	/// </summary>
	private int Get_Score(int player_to_score) {
		int temp_score = 0;
		for (int counter = count_index - 1; counter > -1; counter--) {
			if (sort_distance [counter] != 9999) {
				int puck_index = Get_Player_Based_On_Distance (sort_distance[counter]);
				if( player_to_score == player_puck[puck_index]) {
					temp_score += Calculate_Puck_Score (puck_index);
				} else { //found a counter for the other side, so if closest puck isn't this color, then other team gets those points
					return temp_score;
				}
			}
		}
		return temp_score;
	}

	/// <summary>
	/// Returns the owner of the puck with the largest scored distance, or -1 if no puck has scored.
	/// </summary>
	private int Who_Is_Currently_Winning() {
		int player_winning = -1;
		for (int counter = count_index - 1; counter > -1; counter--) {
			if (sort_distance [counter] != 9999) {
				float temp_distance = sort_distance[counter];
				int puck_index = Get_Player_Based_On_Distance (temp_distance);
				if (puck_index == -1) {
					Debug.Log ("Problem. Player not found");
					return -1;
				}
				return player_puck [puck_index];
			}
		}
		return player_winning;
	}

	/// <summary>
	/// Maps a sorted distance back to its throw index by exact float equality and returns the first
	/// match.
	/// </summary>
	private int Get_Player_Based_On_Distance(float distance_to_find) {
		for (int sort_index = 0; sort_index < count_index; sort_index++) {
			if (distance[sort_index] == distance_to_find) {
				return sort_index;
			}
		}
		return -1;
	}

	private void Load_Red_Counter(int index) {
		// The prefab is loaded from a Resources folder under this exact name, and
		// Slider_Controller must be on it.
		GameObject temp_counter = (GameObject)GameObject.Instantiate ( Resources.Load("RedPuck"));
		temp_counter.name = "RedPuck " + index.ToString ();
		temp_counter.GetComponent<Slider_Controller> ().game_controls = this;
		temp_counter.GetComponent<Slider_Controller> ().active_counter = true;
		// The camera is pointed at the new puck and its end-of-round state is cleared.
		camera_control.counter_trans = temp_counter.transform;
		camera_control.reset_camera = true;
		sliders_in_play [index] = temp_counter.GetComponent<Slider_Controller> ();	
		camera_control.end_of_round_reset = false;
	}

	private void Load_Blue_Counter(int index) {
		GameObject temp_counter = (GameObject)GameObject.Instantiate ( Resources.Load("BluePuck"));
		temp_counter.name = "BluePuck " + index.ToString ();
		temp_counter.GetComponent<Slider_Controller> ().game_controls = this;
		temp_counter.GetComponent<Slider_Controller> ().active_counter = true;
		camera_control.counter_trans = temp_counter.transform;
		camera_control.reset_camera = true;
		sliders_in_play [index] = temp_counter.GetComponent<Slider_Controller> ();
		camera_control.end_of_round_reset = false;
	}

	private float Calculate_Puck_Distance(int index) {
		return sliders_in_play[index].current_distance;
	}

	/// <summary>
	/// Returns -1 for no zone. Later checks overwrite earlier ones: zone1 gives 1, zone2 without
	/// zone1 gives 2, and zone3 without zone2 gives 3, even when zone1 is set.
	/// </summary>
	private int Calculate_Puck_Score(int index) {
		int temp_score = -1;

		if (sliders_in_play[index].zone1) {
			temp_score = 1;
		}
		if (sliders_in_play[index].zone2 && !sliders_in_play[index].zone1 ) {
			temp_score = 2;
		}
		if (sliders_in_play [index].zone3 && !sliders_in_play [index].zone2) {
			temp_score = 3;
		}
		return temp_score;
	}
}
