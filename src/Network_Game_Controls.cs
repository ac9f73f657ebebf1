/*
 * Runs a networked two-player round of pucks. Each frame it waits until the opponent reports
 * ready, then spawns the next red or blue puck in turn and rescores the board every half second.
 * Pucks are tracked by slot index in sliders_in_play, while distance, sort_distance and
 * player_puck hold each slot's distance and owner, with 9999 or -1 marking a slot that is unscored
 * or not thrown. When count_index reaches round_slider_count the round is scored and the leader's
 * points go to its match total. Then every puck is destroyed and the arrays are reset. The game
 * ends once a match total passes points_per_game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Network_Game_Controls : MonoBehaviour {
	private Network_Sync_Control network_sync;
	private float network_timer = 1.0f;
	private string debug_message = string.Empty;

	private bool game_over = false;
	private int player_currently_playing_shot = 1;
	private int red_match_score = 0;
	private int blue_match_score = 0;
	/// <summary>
	/// Points for the current round, for the leading side only; Calculate_Current_Score leaves the
	/// other side at 0.
	/// </summary>
	public int red_score = 0;
	public int blue_score = 0;
	private float score_update_timer;
	private bool round_finished = false;
	
	private Text red_text;
	private Text blue_text;
	/// <summary>
	/// Pucks per round across both players, set in Start as sliders_per_game * players, 5 * 2 = 10.
	/// </summary>
	private int round_slider_count;
	private int players = 2;
	private int sliders_per_game = 5;
	private int points_per_game = 10;
	
	/// <summary>
	/// Indexed by puck slot; 9999 means the puck is in no scoring zone, so it sorts after every
	/// real distance.
	/// </summary>
	public float[] distance;
	public float[] sort_distance;
	/// <summary>
	/// Owner per slot: 1 for red, 2 for blue, -1 when not yet thrown.
	/// </summary>
	public int[] player_puck;
	
	private int slider_left = 8;
	private Slider_Controller[] sliders_in_play;
	private int current_player;
	/// <summary>
	/// Public so other code can request the next puck; within this class it is set true only in
	/// Start and after a round.
	/// </summary>
	public bool next_slider;
	/// <summary>
	/// Slot of the newest puck; it is -1 before a round's first puck, so the first increment gives
	/// slot 0.
	/// </summary>
	private int count_index = -1;
	
	private Camera_Controller camera_control;
	private Main_Menu_Controls main_menu;


	// Use this for initialization
	void Start () {
		network_sync = GameObject.Find("Network_Sync").GetComponent<Network_Sync_Control>();
		Debug.Log ("Network Game Started");
		main_menu = GameObject.Find("MainMenuControls").GetComponent<Main_Menu_Controls>();

		round_slider_count = sliders_per_game * players;

		red_text = GameObject.Find("Red_Score").GetComponent<Text>();
		blue_text = GameObject.Find("Blue_Score").GetComponent<Text>();
		
		red_text.enabled = true;
		blue_text.enabled = true;
		
		red_text.text = string.Empty;
		blue_text.text = string.Empty;
		
		distance = new float[round_slider_count];
		sort_distance = new float[round_slider_count];
		player_puck = new int[round_slider_count];
		
		// Sentinel fill so that slots not yet thrown never count as scored.
		for (int count = 0; count < distance.Length; count++)
		{
			distance[count] = 9999;
			sort_distance[count] = 9999;
			player_puck[count] = -1;
		}

		sliders_in_play = new Slider_Controller[(sliders_per_game*players)];
		camera_control = GameObject.Find("Main Camera").GetComponent<Camera_Controller>();

		next_slider = true;
		current_player = 1;
		score_update_timer = 0.5f;
		round_finished = false;
		
		player_currently_playing_shot = 1;

		network_sync.Player_Ready();

	}//end of start void


	void OnGUI()
	{
	
	}


	// Update is called once per frame
	void Update () {
		
		if(!game_over) {
			if(!round_finished)
			{
				// This side is re-marked ready every frame until the next puck is spawned, which
				// clears it.
				network_sync.Player_Ready();

				if(network_sync.opponent_ready)
{
					// A puck spawns only when the opponent is ready and a new puck was requested;
					// marking this side not ready makes the other side wait for the next
					// handshake.
					if(next_slider)
					{
						next_slider = false;
						network_sync.Player_Not_Ready();
				
						count_index ++;
						
				
						// On the request after the tenth puck, count_index becomes 10 and nothing
						// is spawned; that value triggers the round end below.
						if(count_index < round_slider_count)
						{
							if(current_player == 1)
							{
								player_puck[count_index] = 1;
								Load_Red_Counter(count_index);
							}
							else if(current_player == 2)
							{
								player_puck[count_index] = 2;
								Load_Blue_Counter(count_index);
							}
				
							// Players alternate, so with 10 slots red takes the even slots and
							// blue the odd ones.
							current_player++;
				
							if(current_player > 2)
							{
								current_player = 1;
							}
						}
					}

					score_update_timer -= Time.deltaTime;
					if(score_update_timer < 0)
					{
						score_update_timer = 0.5f;
						Calculate_Current_Score();
					}
				}//next pucks
				else
				{
					// While the opponent is not ready, its status is polled over the network once
					// a second rather than every frame.
					network_timer -= Time.deltaTime;
					if(network_timer < 0)
					{
						Debug.Log ("Checking for oppoent ready");
						network_timer = 1.0f;
						network_sync.Request_Status();
					}

				}
				

			}//end of round not finished

			// This check sits outside the round block, so the round closes on the same frame that
			// count_index reaches 10.
			if(count_index == round_slider_count)
			{
				camera_control.end_of_round_reset = true;
				round_finished = true;
				// The round is scored with all of its pucks, the last one included.
				Calculate_Current_Score();

				// Only the leader's score is nonzero, so this credits the right side; with both at
				// 0, red gets 0 added.
				if(red_score >= blue_score)
				{
					red_match_score += red_score;
				}
				else if(blue_score >= red_score) {
					blue_match_score += blue_score;
				}

				for (int count = 0; count < player_puck.Length; count++)
				{
					distance[count] = 9999;
					sort_distance[count] = 9999;
					player_puck[count] = -1;
				}
				

				// Every slot holds a puck by now, since all 10 were spawned before count_index
				// reached 10.
				for (int count = 0; count < sliders_in_play.Length; count ++)
				{
					Object.Destroy(sliders_in_play[count].gameObject);
					sliders_in_play[count] = null;
				}

				count_index = -1;
				round_finished = false;
				next_slider = true;
				red_score = 0;
				blue_score = 0;

				// The test is strictly greater, so with points_per_game at 10 a side needs 11 or
				// more to end the game.
				if(red_match_score > points_per_game || blue_match_score > points_per_game) {
					game_over = true;
				}

			}//end of round finished

		}//end of game over
		else
		{
			// GameOver is called on every frame once game_over is set, and a tie in match score
			// goes to blue.
			if(red_match_score > blue_match_score)
			{
				main_menu.GameOver("Red wins!");
			}
			else
			{
				main_menu.GameOver("Blue wins!");
			}


		}

		if(!ApplicationModel.networked_game)
		{
			red_text.text = "Red: " +  red_match_score.ToString() + "   " + red_score.ToString();
			blue_text.text = "Blue: " +  blue_match_score.ToString() + "   " + blue_score.ToString();
		}
		else
		{
			// When hosting, this side plays red, so red's line is labelled You.
			if(ApplicationModel.hosting_network_game)
			{
				red_text.text = "You: " +  red_match_score.ToString() + "   " + red_score.ToString();
				blue_text.text = "Them: " +  blue_match_score.ToString() + "   " + blue_score.ToString();
			}
			else
			{
				red_text.text = "Them: " +  red_match_score.ToString() + "   " + red_score.ToString();
				blue_text.text = "You: " +  blue_match_score.ToString() + "   " + blue_score.ToString();
			}

		}
	}//update void

	/// <summary>
	/// Refreshes the distance of every thrown puck, keeping 9999 for pucks outside all zones, and
	/// sorts a copy in ascending order. It then gives the round score only to the owner of the
	/// highest scored entry, counting that player's unbroken run of pucks.
	/// </summary>
	private void Calculate_Current_Score()
	{
		int puck_score = 0;
		red_score = 0;
		blue_score = 0;
		for (int count = 0; count < count_index; count ++)
		{
			puck_score = Calculate_Puck_Score(count);
			//there is a score, so fill it in the possible list
			if(puck_score != -1)
			{
				distance[count] = Calculate_Puck_Distance(count);
				// Only sort_distance is sorted in place; distance keeps slot order, so a sorted
				// value can be mapped back to its slot.
				sort_distance[count] = Calculate_Puck_Distance(count);
			}
			else
			{
				distance[count] = 9999;
				sort_distance[count] = 9999;
			}
		}
		
		//sort to find who is winning
		System.Array.Sort(sort_distance);
		
		int current_leader = Who_Is_Currently_Winning();
		
		if(current_leader != -1)
		{
			//by the way, we are assuming here that there are only two players. 
			if(current_leader == 1)
			{
				red_score = Get_Score (current_leader);
			}
			if(current_leader == 2)
			{
				blue_score = Get_Score (current_leader);
			}
		}
	}//end of calculate score


	/// <summary>
	/// Walks sorted distances from the largest scored one downward, summing the zone score of each
	/// puck the player owns, and stops at the first opponent puck. Example: scored distances 2
	/// (blue), 5 (red) and 7 (red) give red the scores of its pucks at 7 and 5, then stop at 2.
	/// </summary>
	private int Get_Score(int player_to_score)
	{
		int returned_score = 0;
		int player_locator = 0;
		
		// The loop begins at the last scored slot and moves toward index 0.
		for (int count = count_index - 1; count > -1; count--)
		{
			if(sort_distance[count] != 9999)
			{
				player_locator = Get_Player_Based_On_Distance(sort_distance[count]);
				if(player_to_score == player_puck[player_locator])
				{
					returned_score += Calculate_Puck_Score(player_locator);
				}
				else
				{
					return returned_score;
				}
			}
		}
		
		return returned_score;
	}//end of get score



	/// <summary>
	/// Returns the owner of the first scored distance found while walking sort_distance from
	/// count_index - 1 down, or -1 when none is scored.
	/// </summary>
	private int Who_Is_Currently_Winning()
	{
		float shortest_distance = -1;
		int player_locator = 0;
		
		for (int count = count_index - 1; count > -1; count--)
		{
			if(sort_distance[count] != 9999)
			{
				shortest_distance = sort_distance[count];
				player_locator = Get_Player_Based_On_Distance(shortest_distance);
				if(player_locator == -1)
				{
					Debug.Log ("Problem. Player not found");
					return -1;
				}
				else
				{
					return player_puck[player_locator];
				}
			}

		}
		
		return -1;
	}//end of who is winning

	/// <summary>
	/// Matches by exact float equality against slot-order distances; with two equal distances the
	/// lower slot is returned for both sorted entries.
	/// </summary>
	private int Get_Player_Based_On_Distance(float distance_to_find)
	{
		for (int count = 0; count < count_index; count++)
		{
			if(distance[count] == distance_to_find)
			{
				return count;
			}
		}
		return -1;
	}//end of get player based


	/// <summary>
	/// Spawns the red puck for a slot from the RedPuck resource, wires its Slider_Controller to
	/// this class and the sync object as player 1, and points the camera at it. Load_Blue_Counter
	/// does the same for blue as player 2.
	/// </summary>
	private void Load_Red_Counter(int index)
	{
		GameObject red_counter = (GameObject)GameObject.Instantiate(Resources.Load("RedPuck"));
		red_counter.name = "RedPuck " + index.ToString();

		red_counter.GetComponent<Slider_Controller>().network_sync = network_sync;
		red_counter.GetComponent<Slider_Controller>().network_game_controls = this;
		red_counter.GetComponent<Slider_Controller>().network_active_counter = true;
		red_counter.GetComponent<Slider_Controller>().network_mode = true;
		red_counter.GetComponent<Slider_Controller>().player_id = 1;
		red_counter.GetComponent<Slider_Controller>().my_player_number = network_sync.my_network_id;
		
		camera_control.counter_trans = red_counter.transform;
		camera_control.reset_camera = true;

		sliders_in_play[index] = red_counter.GetComponent<Slider_Controller>();
		// Cleared here so the camera leaves its end-of-round state once the new puck exists.
		camera_control.end_of_round_reset = false;
		
	}//end of load counter
	
	private void Load_Blue_Counter(int index)
	{
		GameObject blue_counter = (GameObject)GameObject.Instantiate(Resources.Load ("BluePuck"));
		blue_counter.name = "BluePuck " + index.ToString();

		blue_counter.GetComponent<Slider_Controller>().network_sync = network_sync;
		blue_counter.GetComponent<Slider_Controller>().network_game_controls = this;
		blue_counter.GetComponent<Slider_Controller>().network_active_counter = true;
		blue_counter.GetComponent<Slider_Controller>().network_mode = true;
		blue_counter.GetComponent<Slider_Controller>().player_id = 2;
		blue_counter.GetComponent<Slider_Controller>().my_player_number = network_sync.my_network_id;
		
		camera_control.counter_trans = blue_counter.transform;
		camera_control.reset_camera = true;
		
		sliders_in_play[index] = blue_counter.GetComponent<Slider_Controller>();
		camera_control.end_of_round_reset = false;
		
	}//end of load counter


	private float Calculate_Puck_Distance(int index)
	{
		return sliders_in_play[index].current_distance;
	}


	/// <summary>
	/// Returns -1 when no zone flag is set. Later checks can overwrite earlier ones: zone1 alone
	/// gives 1, zone2 without zone1 gives 2, and zone3 without zone2 gives 3 even when zone1 is
	/// also set.
	/// </summary>
	private int Calculate_Puck_Score(int index)
	{
		int score = -1;
		
		if(sliders_in_play[index].zone1)
		{
			score = 1;
		}
		if(sliders_in_play[index].zone2 && (!sliders_in_play[index].zone1))
		{
			score = 2;
		}
		if(sliders_in_play[index].zone3 && (!sliders_in_play[index].zone2))
		{
			score = 3;
		}
		
		
		return score;
	}//end of calculate score



}//end of network game
