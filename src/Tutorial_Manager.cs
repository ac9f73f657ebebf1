using UnityEngine;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Shows this screen's tips one after another, numbered in column 2, until none matches the next
/// number.
/// </summary>
public class Tutorial_Manager : MonoBehaviour {
	
	public string[ , ] tutorials;
	public int tutorial_rows;
	public int current_tutorial;
	public GameObject tutorial_screen;
	public string screen_descriptor = string.Empty;
	
	// Use this for initialization
	void Start () {
		tutorial_rows = 50;
		// Holds at most 50 data rows of 9 fields; a file with more valid lines overruns the array
		// while loading.
		tutorials = new string[tutorial_rows,9];
		tutorial_screen = null;
		Load_Tutorials ();
	}
	
	// Update is called once per frame
	void Update () {
		// No tip is on screen: move on to the next number, or when the list is done, clear the
		// flag and remove this manager.
		if (tutorial_screen == null)
		{
			if (current_tutorial != -1)
			{
				Debug.Log ("Throwing it over");
				// Starts from 0 by default, so the first tip shown is number 1.
				current_tutorial++;
				Display_Next_Tutorial();
				ApplicationModel.showing_tutorial = true;
			}
			else
			{
				ApplicationModel.showing_tutorial = false;
				Destroy (gameObject);
			}
		}
	}
	
	// Used to display the next tutorial screen for the parent screen
	void Display_Next_Tutorial()
	{
		// Now find the relevant screen and display it
		bool tutorials_exist = false;
		for (int i = 0; i < tutorial_rows; i++)
		{
			// Check to see if we are a screen to display and of correct number
			if (tutorials[i,1] == screen_descriptor && int.Parse (tutorials[i,2]) == current_tutorial && !ApplicationModel.hide_tutorials)
			{
				
				tutorial_screen = (GameObject)Instantiate(Resources.Load("Tutorial/Tip_Box"));
				tutorial_screen.name = "TipBox";
				tutorial_screen.GetComponentInChildren<Tutorial_Box>().tutorial_message_to_display = tutorials[i,3];
				
				tutorial_screen.GetComponentInChildren<Tutorial_Box>().arrow_position = int.Parse (tutorials[i,4]);
				tutorial_screen.GetComponentInChildren<Tutorial_Box>().arrow_x = float.Parse (tutorials[i,5]);
				tutorial_screen.GetComponentInChildren<Tutorial_Box>().arrow_y = float.Parse (tutorials[i,6]);
				
				tutorial_screen.GetComponentInChildren<Tutorial_Box>().x = float.Parse (tutorials[i,7]);
				tutorial_screen.GetComponentInChildren<Tutorial_Box>().y = float.Parse (tutorials[i,8]);
				tutorials_exist = true;
				
			}
		}
		
		// Hidden tutorials also land here, so the manager ends on its first frame.
		if (!tutorials_exist)
		{
			current_tutorial = -1;
		}
	}
	
	// Used to load the tutorial data
	void Load_Tutorials()
	{
		string line; 
		int current_row = 0;
		StringReader reader = null;
		TextAsset my_text = Resources.Load<TextAsset>("Tutorial/Tutorials");
		if(my_text!=null)
		{
			reader = new StringReader(my_text.text);
			if(reader == null)
			{ 
				Debug.Log ("Tutorial data not found or not readable"); 
			} 
			else 
			{ 
				while((line = reader.ReadLine()) != null) 
				{ 
					// If we are not a comment i.e. we start with '##' and have enough data
					if (!line.StartsWith ("##") && line.Length > 5)
					{
						tutorials[current_row,0] = GetString (1,line).Trim();
						tutorials[current_row,1] = GetString (2,line).Trim();
						tutorials[current_row,2] = GetString (3,line).Trim();
						tutorials[current_row,3] = GetString (4,line).Trim();
						tutorials[current_row,4] = GetString (5,line).Trim();
						tutorials[current_row,5] = GetString (6,line).Trim();
						tutorials[current_row,6] = GetString (7,line).Trim();
						tutorials[current_row,7] = GetString (8,line).Trim();
						tutorials[current_row,8] = GetString (9,line).Trim();

						current_row++;
					}
				} 
			} 
			reader.Close ();
		}
	}
	
	// Used for reading a line from a file and extracting a portion delimited by |
	// i.e. number 3 in 1|2|dead|cat will return 'dead'
	string GetString(int number, string input)
	{
		string input_return = "-1";
		int startchar = 0;
		int barcount = 0;
		for (int i  = 0; i < input.Length; i ++)
		{
			if (input[i] == '|')
			{
				barcount ++;
				if (barcount == number)
				{
					input_return = input.Substring (startchar,i-startchar);
					if (input_return.Trim() == string.Empty)
					{
						input_return = "-1";
					}
					return input_return;
				}
				else
				{
					startchar = i + 1;
				}
			}
		}
		// Past the last bar: the rest of the line is field barcount+1; asking for any higher field
		// still returns this same remainder.
		input_return = input.Substring (startchar,input.Length-startchar);
		
		if (input_return.Trim() == string.Empty)
		{
			input_return = "-1";
		}
		return input_return;
	}
	
}
