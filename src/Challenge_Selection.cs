/*
 * Builds the challenge selection screen. It reads challenge rows from the ChallengeList text
 * resource into a table of 15 string fields. Saved progress in PlayerPrefs decides which
 * challenges are locked, open or completed, and one numbered spinning button per challenge is laid
 * out in rows over a red tree chart drawn into a texture. Field 0 of each row is its row number,
 * and consecutive challenges that share it form one row of buttons. Clicking a button shows that
 * challenge and enables Play, which passes the selected row's fields to the CrossBoard_Loader.
 * Start must count lines before sizing the arrays, and must fill the table before progress loading
 * and layout read field 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class Challenge_Selection : MonoBehaviour {

	/// <summary>
	/// Number of kept lines in the challenge list; it sizes challenges and level_unlocks and bounds
	/// the unlock loops.
	/// </summary>
	private int challenge_count;

	/// <summary>
	/// Pixel size of the generated chart texture; Draw_Stem and Link_Stems flip y against
	/// chart_height.
	/// </summary>
	private int chart_height = 1000;
	private int chart_width = 1000;
	public Texture2D background_bitmap;
	public Sprite background_sprite;
	
	/// <summary>
	/// One row per challenge, with 15 fields as cut by GetString: 0 is the row number, 1 the title,
	/// 2 the description and 3 the game type, and the rest are passed on to Load_Challenge. Blank
	/// fields hold "-1".
	/// </summary>
	public string[,] challenges;

	/// <summary>
	/// Button count of each row, in order of appearance; both the chart drawing and the button x
	/// positions read it.
	/// </summary>
	public List<int> cols_per_row;
	
	private GameObject[] level_buttons;

	public Sprite[] rotating_icon;
	public Sprite[] rotating_icon_red;
	public Sprite[] rotating_icon_orange;
	
	/// <summary>
	/// Per challenge: 0 locked, 1 open (red icon), 2 completed (saved as '#').
	/// </summary>
	public int[] level_unlocks;
	
	private int button_offset_y = 500;
	
	private Button play_button;
	
	GameObject scrolling_sheet;
	
	private Text title;
	private Text description;
	private Text challenge_type;
	
	/// <summary>
	/// Index into challenges of the clicked button, or -1 before any click; Load_Level does nothing
	/// while it is -1.
	/// </summary>
	private int currently_selected_level = -1;
	
	CrossBoard_Loader cross_load;

	void Start() {

		rotating_icon = Resources.LoadAll<Sprite>("Graphics/RotatingPuck/IconwithDot");	
		rotating_icon_red = Resources.LoadAll<Sprite>("Graphics/RotatingPuck/RedIconwithDot");	
		rotating_icon_orange = Resources.LoadAll<Sprite>("Graphics/RotatingPuck/OrangeIconwithDot");	
		 
		// Only the lines that Load_Challengetree fills a row from are counted, so every row is
		// filled whatever the number of "##" or short lines. The filename argument is ignored.
		challenge_count = Count_Lines("Challenges/challenge_node");
		
		// Find and load stuff
		cross_load = GameObject.Find("CrossBoard_Load").GetComponent<CrossBoard_Loader>();

		play_button = GameObject.Find("Play_Button").GetComponent<Button>();
		play_button.interactable = false;
		play_button.onClick.AddListener( ()=>{ Load_Level(); } );

		// 15 columns, one for each field GetString cuts from a line.
		challenges = new string[challenge_count, 15];
		
		level_unlocks = new int[challenge_count];
		
		Load_Challengetree();
		
		// Runs after the table is filled, because the unlock rules read each row's number in field
		// 0.
		Load_Game_State();
		
		level_buttons = new GameObject[challenges.Length];
		scrolling_sheet = GameObject.Find("ChallengeSheet");
		scrolling_sheet.transform.localPosition = new Vector3(60, -300, 0);
		
		title = GameObject.Find("Challenge_Title").GetComponent<Text>();
		description = GameObject.Find("Challenge_Description").GetComponent<Text>();
		challenge_type = GameObject.Find("Challenge_Type").GetComponent<Text>();
		
		challenge_type.text = string.Empty;
		
		cols_per_row = new List<int>();
		
		int previous_row = -1;
		int cols = 0;
		// Lets get number of cols per row
		for(int count=0; count < challenges.GetLength(0); ++count) {
			
			int segment_offset_y = int.Parse( challenges[count, 0]);
			if (segment_offset_y != previous_row) {
				previous_row = segment_offset_y;

				if (cols != 0) {
					cols_per_row.Add( cols );
				}
				cols = 1;
			} else {
				cols++;
			}
		}
		
		// Add the last setup
		if (cols != 0) {
			cols_per_row.Add( cols );
		}
		
		
		float x_offset_total = 0.0f;
		float y_offset_total = 0.0f;
		
		float button_width = 120;
		float button_height = 96.3f;
		
		float button_scale_x = 0.7f;
		float button_scale_y = 0.7f;
		
		float startx = 5.0f;
		float starty = 100.0f;
		
		// Must follow the cols_per_row pass, because the chart's stems and links are drawn from
		// it.
		Create_Background_Bitmap();
		
		// Create a new chart GameObject with a Image Component and set the imager to that sprite we made
		GameObject chart = new GameObject();
		chart.name = "Chart";
		chart.transform.parent = scrolling_sheet.transform;
		Image buttonImage = chart.AddComponent<Image>();
		buttonImage.sprite = background_sprite;
		// Sits on the scrolling sheet with the buttons, 800 by 1600 at twice scale.
		chart.GetComponent<RectTransform>().localPosition = new Vector3(0, -1100.0f, 0);
		chart.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 1600);
		chart.GetComponent<RectTransform>().localScale = new Vector2(2, 2);
		
		
		float x_start_offset_total = 0.0f;
		int cur_row = 0;
		int previous_seg = -1;
		int current_col=0;
		float temp_x = 0;
		
		for(int count=0; count < challenges.GetLength(0); ++count) {
			level_buttons[count] = new GameObject();
			level_buttons[count].name = "Challenge Button: " + count.ToString();
			
			RectTransform trans = level_buttons[count].AddComponent<RectTransform>();
			level_buttons[count].AddComponent<CanvasRenderer>();
			Image img = level_buttons[count].AddComponent<Image>();
			Button btn = level_buttons[count].AddComponent<Button>();
			
			// Locked challenges get a disabled button unless debug mode is on.
			if ((level_unlocks[count] == 0) && (!ApplicationModel.debug_mode)) {
				btn.interactable = false;	
			} else {
				btn.interactable = true;
			}

          	GameObject textObject = new GameObject();
            textObject.transform.parent = btn.gameObject.transform;
            Text text = textObject.AddComponent<Text>();

			text.text = ((count+1).ToString());
			text.font = Resources.Load<Font>("Fonts/scb");
			text.alignment = TextAnchor.MiddleCenter;
			text.fontStyle = FontStyle.Bold;
			text.fontSize = 32;
			
			// Copied on each pass so each listener keeps its own index rather than the shared loop
			// variable.
			int copycount = count;	
			btn.onClick.AddListener( ()=>{ Display_Description(copycount); } );
		
			level_buttons[count].GetComponent<Image>().sprite = rotating_icon[0];
	
			level_buttons[count].transform.parent = scrolling_sheet.transform;
			
			level_buttons[count].gameObject.AddComponent<Challenge_Rotate_Angle>();
			level_buttons[count].gameObject.GetComponent<Challenge_Rotate_Angle>().sprites = rotating_icon;
			level_buttons[count].gameObject.GetComponent<Challenge_Rotate_Angle>().redsprites = rotating_icon_red;
			level_buttons[count].gameObject.GetComponent<Challenge_Rotate_Angle>().orangesprites = rotating_icon_orange;
			
			// Open challenges spin with the red sprites; Display_Description sets orange on the
			// selected one.
			if (level_unlocks[count] == 1) {
				level_buttons[count].gameObject.GetComponent<Challenge_Rotate_Angle>().red = true;
			} else {
				level_buttons[count].gameObject.GetComponent<Challenge_Rotate_Angle>().red = false;
			}
			
			int segment_offset_y = int.Parse( challenges[count, 0]);
			
			
			// Uses the same change test as the counting loop, so cur_row stays in step with
			// cols_per_row. A new row starts at minus half its total width, and each later button
			// moves 120 right: for 3 buttons temp_x is -180, -60, 60.
			if (segment_offset_y != previous_seg) {
				previous_seg = segment_offset_y;
		
				current_col=0;
				temp_x = -1 * ( cols_per_row[cur_row]*(button_width/2));
				x_start_offset_total = temp_x;
				cur_row++;
			} else {
				current_col++;
				temp_x +=  button_width  ;
			}

			
			trans.transform.position = Vector3.zero;
			// y drops 96.3 per row number, so row 2 sits at 500 + 100 - 192.6 = 407.4.
			trans.transform.localPosition = new Vector2(startx + x_offset_total + temp_x , button_offset_y+starty+y_offset_total-(segment_offset_y*button_height));
			trans.localScale = new Vector2(button_scale_x, button_scale_y);

		}
	
	}
	
	/// <summary>
	/// Reads ChallengeList line by line, skips "##" lines and lines of five characters or fewer,
	/// and cuts each kept line into the next table row. Count_Lines applies the same filter, so the
	/// rows written match the table's size.
	/// </summary>
	private void Load_Challengetree() {
		
		string str = string.Empty;
		int count = 0;
		
		StringReader reader = null;

		var mydata = Resources.Load<TextAsset>("Challenges/ChallengeList");
		if(mydata)
		{
		
		reader = new StringReader(mydata.text);
		
		if (reader == null)
		{
			Debug.Log("Challenge data not found or not readable");
		}
		else

		{
			while ((str = reader.ReadLine()) != null) {
		
				if ((!(str.StartsWith("##"))) && (str.Length >5)){
					// GetString counts from 1, so field N of the line lands in column N-1.
					challenges[count, 0] = GetString(1,str).Trim();						
					challenges[count, 1] = GetString(2,str).Trim();						
					challenges[count, 2] = GetString(3,str).Trim();						
					challenges[count, 3] = GetString(4,str).Trim();						
					challenges[count, 4] = GetString(5,str).Trim();						
					challenges[count, 5] = GetString(6,str).Trim();						
					challenges[count, 6] = GetString(7,str).Trim();						
					challenges[count, 7] = GetString(8,str).Trim();						
					challenges[count, 8] = GetString(9,str).Trim();						
					challenges[count, 9] = GetString(10,str).Trim();						
					challenges[count, 10] = GetString(11,str).Trim();						
					challenges[count, 11] = GetString(12,str).Trim();						
					challenges[count, 12] = GetString(13,str).Trim();						
					challenges[count, 13] = GetString(14,str).Trim();						
					challenges[count, 14] = GetString(15,str).Trim();						
					count++;
				}
			}
		}
		reader.Close();
		}
	}


	/// <summary>
	/// Returns the number-th '|'-separated field, counting from 1, or "-1" when it is blank. For
	/// "a|b|c", 2 gives "b" at the second '|', and 3 gives "c" from the text after the last '|'. A
	/// number past the field count also yields that last text. Callers trim the result.
	/// </summary>
	private string GetString(int number, string input) {

		string output = "-1";
		int start=0, count=0;

		// Find the number string within the input string

		for(int counter=0; counter<input.Length; ++counter) {
	
			if (input[counter] =='|') {
				count++;
				
				if (count==number) {
					output = input.Substring(start, counter-start);
					
					if(output.Trim() == string.Empty) {
						output = "-1";
					}
					return output;
				} else {
					start = counter + 1;
				}
			}
		}
		output =input.Substring(start, input.Length-start);
		
		if(output.Trim() == string.Empty) {
			output = "-1";
		}		
		return output;
	}



	
	/// <summary>
	/// Shows the chosen challenge's title and description and moves the orange highlight from the
	/// previous selection to this one. It then maps field 3 to a game label; an unrecognised type
	/// leaves the previous label showing.
	/// </summary>
	private void Display_Description(int choice) {

		title.text = challenges[choice, 1];
		description.text = challenges[choice, 2];

		if (currently_selected_level != -1) {
			level_buttons[currently_selected_level].gameObject.GetComponent<Challenge_Rotate_Angle>().orange = false;
		}
		currently_selected_level = choice;
		level_buttons[currently_selected_level].gameObject.GetComponent<Challenge_Rotate_Angle>().orange = true;

		switch (challenges[choice, 3]) {
		case "Shuffle": 
			challenge_type.text = "Play Shuffleboard";
			break;
		case "Cross": 
			challenge_type.text = "Play Crossboard";
			break;
		case "Angle": 
			challenge_type.text = "Play Angleboard";
			break;
		case "Sjoelen": 
			challenge_type.text = "Play Dutch Sjoelen";
			break;
		}
			
		
		for (int count = 0; count < level_buttons.Length; ++count) {
		}
		
		// Any selection enables Play, and it stays enabled for later clicks.
		play_button.interactable = true;
		
		// Make button click sound
		if (ApplicationModel.game_sound) {
			// Spawns the Play_My_Sound prefab from Resources and sets the clip name on it.
			GameObject click_sound = (GameObject) GameObject.Instantiate(Resources.Load("Play_My_Sound"));
	  	    click_sound.gameObject.GetComponent<Play_My_Sound>().sound_name = "Click2";
		}
	}

	private void Load_Level() {

		int level = currently_selected_level;

		if (currently_selected_level != -1) {
			
			// Fields 0 to 12 go in order, then the selected index, then fields 13 and 14.
			cross_load.Load_Challenge( challenges[level, 0],challenges[level, 1],challenges[level, 2],challenges[level, 3],challenges[level, 4],
				challenges[level, 5],challenges[level, 6],challenges[level, 7],challenges[level, 8],challenges[level, 9],challenges[level, 10],
				challenges[level, 11], challenges[level, 12], currently_selected_level, challenges[level, 13], challenges[level, 14] );
		}

	}


	/// <summary>
	/// Counts the challenge lines, skipping "##" comment lines and lines of 5 characters or fewer,
	/// as Load_Challengetree does.
	/// </summary>
	private int Count_Lines(string filename) {
		
		string str = string.Empty;
		int count= 0;		
		
		StringReader reader = null;

		var mydata = Resources.Load<TextAsset>("Challenges/ChallengeList");
		if(mydata)
		{
		
		reader = new StringReader(mydata.text);

		if (reader == null)
		{
			Debug.Log("Challenge data not found or not readable");
		} else
		{

			while ((str = reader.ReadLine()) != null) {
				if ((!(str.StartsWith("##"))) && (str.Length >5)){
					count++;
				}
			}

		}
		}
		
		return count;
	}	

	/// <summary>
	/// Raises ApplicationModel.go_to_single_player_screen, then loads the "Resized" scene.
	/// </summary>
	public void Back_Button() {

		ApplicationModel.go_to_single_player_screen = true;
		Application.LoadLevel("Resized");
	}


	/// <summary>
	/// Draws the challenge tree into a transparent 1000 by 1000 texture and wraps it as a sprite at
	/// 50 pixels per unit. Row r sits 30 pixels below row r-1. Each button column gets a 15-pixel
	/// red stem above its row and, except in the last row, one below it, and horizontal links join
	/// the stems.
	/// </summary>
	private void Create_Background_Bitmap() {
		
		int height = chart_height;
		int width = chart_width;
		
		int segment_width = 30, blob_width = 70;
		int blob_height  = 15;
		
		background_bitmap = new Texture2D(height, width, TextureFormat.ARGB32, false, false);
		
		int start_x = height/2, start_y = width/2, x_temp = 0;
		
		// Clears every pixel to fully transparent white before drawing.
		for (int count2=0; count2 < width; count2++) {
			for (int count=0; count < height; ++count) {
				 background_bitmap.SetPixel(count2, count, new Color(1.0f, 1.0f,1.0f, 0.0f));
			}
		}
		background_bitmap.Apply();
		
		for (int count=0; count < cols_per_row.Count; ++count) {
			
			// Centres the row on x 500: with 3 columns, x_temp is 500 - 105 = 395 and the stems
			// fall at 395, 465 and 535.
			x_temp = start_x - ( cols_per_row[count]*(blob_width))/2;
			for (int count2=0; count2 < cols_per_row[count]; ++count2) {
				int x = x_temp + count2 * (blob_width);
				int y_start = (count * (segment_width)) - (blob_height);
				int y_end = (count * (segment_width));
				Draw_Stem(x, y_start, y_end);
				
				// Right end of the link. For 3 columns it is 500 + (3-2)*70/2 = 535, the last
				// stem, so the link spans all stems of the row.
				int start_link_x = start_x + (( cols_per_row[count]-2 )*(blob_width))/2;
				// The first row has no link above it.
				if (count != 0) {
					Link_Stems(x_temp, start_link_x, y_start);
				}
				y_start = (count * (segment_width));
				y_end = y_start + blob_height;
				
				if (count != cols_per_row.Count-1) {
					Draw_Stem(x, y_start, y_end);
				}
				
				start_link_x = start_x + (( cols_per_row[count]-2 )*(blob_width))/2;
				
				// Lower links are drawn for middle rows only.
				if (count != 0 && count != cols_per_row.Count-1) {
					Link_Stems(x_temp, start_link_x, y_end);
				}
				
			}
			
		}
		
		// Apply all the SetPixel changes
		
		background_bitmap.Apply();
		
		// Make sprite out of generated Texture2D
		
		background_sprite = Sprite.Create(background_bitmap, new Rect(0,0, background_bitmap.width, background_bitmap.height), new Vector2(0.5f,0.5f), 50.0f);

	}

	

	/// <summary>
	/// Takes y measured down from the top and converts it to the texture's bottom-up rows. For
	/// example, y1 = 0 and y2 = 15 fill rows 985 to 999.
	/// </summary>
	private void Draw_Stem(int x, int y1, int y2) {
	
		y1 = chart_height - y1;
		y2 = chart_height - y2;
		
		for (int count=y2; count < y1; ++count) {
			background_bitmap.SetPixel(x, count, Color.red);			
		}
	}


	/// <summary>
	/// Fills row chart_height - y from x1 up to but not including x2; it draws nothing when x2
	/// &lt;= x1.
	/// </summary>
	private void Link_Stems(int x1, int x2, int y) {
		
		y = chart_height - y;
		
		for (int count=x1; count < x2; ++count) {
			background_bitmap.SetPixel(count, y, Color.red);			
		}
	}


// PERSISTANCE STUFF//

	private void Load_Game_State() {
		
		string s;
			
		// Progress is one character per challenge under the "Challenges" key: '#' completed, '1'
		// open, '0' locked. A first run stores "1" followed by zeros, which opens only the first
		// challenge.
		if(!PlayerPrefs.HasKey("Challenges")) {
			s = "1";
			
			level_unlocks[0] = 1;
			
			for(int count=1; count <challenge_count; count++) {
				level_unlocks[count] = 0;
				s = s + "0";
			}
			PlayerPrefs.SetString("Challenges", s);	
			PlayerPrefs.Save();
		} else {
			s = PlayerPrefs.GetString("Challenges");
			
			// A saved string shorter than the list is padded with '0' and saved, so every index
			// below has a character.
			if (s.Length < challenge_count) {
				for(int count=s.Length; count <challenge_count; count++) {
					s = s + "0";
				}
				PlayerPrefs.SetString("Challenges", s);	
				PlayerPrefs.Save();
			}
		
			// Work out the unlocks
		
			int prev = 1;
			// is_diff stays true only while every challenge so far is '#', and once false it never
			// turns true again. prev_full takes its value when a new row number starts, so a row
			// opens all its challenges when everything before it is completed. prev starts at 1,
			// so a first row numbered 1 does not count as new and opens only through its saved
			// characters.
			bool is_diff = true;
			bool prev_full = false;
			
			// Example with row numbers 1,2,2,3 and "##10": challenge 0 is completed, and at row 2
			// prev_full is true, so challenge 1 is '#' and challenge 2 is '1'. is_diff turns false
			// at challenge 2, so row 3 gets prev_full false and challenge 3 ('0') stays locked.
			for(int count=0; count <challenge_count; count++) {
				int current = int.Parse(challenges[count,0]);
				
				if (current != prev) {	// Check group header rows are different
				
					prev = current;
					if (is_diff)
						prev_full = true;
					else
						prev_full = false;
					if ((s.Substring(count, 1) == "#")	&& (is_diff))	{
						is_diff = true;	
					} else {
						is_diff = false;
					}
				} else {
					if ((s.Substring(count, 1) == "#")	&& (is_diff))	{
						is_diff = true;	
					} else {
						is_diff = false;
					}
				}
		
				
				if (s.Substring(count, 1) == "#") {
					level_unlocks[count] = 2;
				} else if(s.Substring(count, 1) == "1") {
					level_unlocks[count] = 1;
				} else if(prev_full) {
					level_unlocks[count] = 1;
				} else {
					level_unlocks[count] = 0;
				}
		
			}
		}
	}	
		
	/// <summary>
	/// Reverses Load_Game_State's encoding: 2 becomes '#', 1 becomes '1' and anything else '0',
	/// then saves under the same key.
	/// </summary>
	private void Write_Game_State() {
		
		// Gather up all the levels into a string:
		
		string s = string.Empty;
		
		for(int count=0; count <challenge_count; count++) {
			if(level_unlocks[count] == 2) {
				s = s + "#";
			} else if(level_unlocks[count] == 1) {
				s = s + "1";
			} else {
				s = s + "0";
			}
		}
		PlayerPrefs.SetString("Challenges", s);	
		PlayerPrefs.Save();
		Debug.Log("Saving game state : " +s);	
	
		
	}		
	
	
	
}
