/*
 * Builds a scrolling list of buttons at start, one per entry in options, and records the chosen
 * entry in return_number and return_value for other code to read. When options is empty, it fills
 * in the strings 0 to 19. Entries past locked_up_to are shown as ??? and cannot be pressed. The
 * back button loads the Resized scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Number_Select : MonoBehaviour {
	
	private Button back_button;
	public string[] options;
	public string box_title = "Hi";
	private int number_of_numbers;
	public string return_value;
	public int return_number;
	/// <summary>
	/// -1 means nothing is locked; otherwise every index above this value is disabled.
	/// </summary>
	public int locked_up_to = -1;
	private Button[] number_buttons;
	private Canvas number_list_canvas;
	private RectTransform panel_dimensions;

	// Use this for initialization
	void Start () {
		back_button = GameObject.Find("BackButton").GetComponent<Button>();

		back_button.onClick.AddListener(() => Back_Button_Action());

		// These stay at NONE and -1 until a button is pressed.
		return_value = "NONE";
		return_number = -1;
		
		//Set the text in the box for the title
		Text box_title_text = transform.Find ("Canvas/Box_Title").GetComponent <Text>();
		box_title_text.text = box_title;
		
		number_of_numbers = options.Length;
		
		//if there are no options, make some up
		if(number_of_numbers == 0)
		{
			number_of_numbers = 20;
			options = new string[number_of_numbers];
			for(int count = 0; count < number_of_numbers; count ++)
			{
				options[count] = count.ToString();
			}
		}//end of generic conditional
		
		
		//setup the canvas and button list
		number_list_canvas = gameObject.GetComponentInChildren<Canvas>();
		number_buttons = new Button[number_of_numbers];
		Transform number_list_panel = transform.Find ("Canvas/ScrollView/Panel");

		//get the ratios set to draw correctly
		Image panel_image = number_list_panel.gameObject.GetComponent <Image>();
		panel_image.transform.localScale = new Vector3(1,1,1);
		
		float button_position_y = 0.0f;
		float button_rise = 90;
		
		
		
		panel_dimensions = transform.Find ("Canvas/ScrollView/Panel").GetComponent<RectTransform>();
		panel_dimensions.transform.localPosition = new Vector3(0, 0, 0);
		// Panel height grows with the entry count: with 20 entries it is (90+3)*20/2 = 930.
		panel_dimensions.sizeDelta = new Vector2(0, (button_rise+3) * number_of_numbers/2);
		// Places the first button near the top: with 20 entries it starts at y 900 and each next
		// one sits 90 lower, so the last is at 900 - 19*90 = -810.
		float height_offset = number_of_numbers * (button_rise / 2);
		
		
		//populate the list
		for (int count= 0; count < number_of_numbers; count ++)
		{
			//make a new game object for image and place it on the board
			GameObject new_menu_button = new GameObject();
			new_menu_button.transform.parent = number_list_panel;
			
			new_menu_button.name = count.ToString ();
			
			
			new_menu_button.AddComponent<CanvasRenderer>();
			Image new_menu_image = new_menu_button.AddComponent<Image>();
			number_buttons[count] = new_menu_button.AddComponent<Button>();
			// A copy per iteration, so each listener keeps its own index rather than sharing the
			// loop variable.
			int closure_only = count;
			number_buttons[count].onClick.AddListener(() => Number_Button_Select(closure_only));
			
			RectTransform new_menu_transform = new_menu_button.GetComponent<RectTransform>();
			new_menu_transform.localPosition = new Vector2(0, height_offset + button_position_y);
			button_position_y -= button_rise;
			new_menu_transform.localScale = new Vector2(1f,1f);
			
			new_menu_image.sprite = Resources.Load<Sprite> ("GUI/buttonbox");
			new_menu_transform.sizeDelta = new Vector2(120, 50);
			
			//////////////////////////////
			//lest draw the title text
			//////////////////////////////
			   
			GameObject menu_button_text = new GameObject();
			
			menu_button_text.transform.parent = number_buttons[count].gameObject.transform;
			
			Text new_menu_text = menu_button_text.AddComponent<Text>();
			
			if((locked_up_to != -1) && (count > locked_up_to))
			{
				number_buttons[count].interactable = false;
				new_menu_text.text = "???";
			}
			else
			{
				new_menu_text.text = options[count].ToString();
			}
			
			//fix any oddball sizes
			new_menu_text.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			new_menu_text.gameObject.GetComponent<RectTransform>().transform.localPosition = new Vector3(0, 0, 0);
			
			
			// Entries longer than two characters get a wider text area and button.
			if(options[count].Length > 2)
			{
				new_menu_text.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 100);
				number_buttons[count].GetComponent<RectTransform>().sizeDelta = new Vector3(300, 60);
			}
			
			new_menu_text.fontSize = 32;
			new_menu_text.alignment = TextAnchor.MiddleCenter;
			new_menu_text.color = Color.white;
			new_menu_text.font = Resources.Load <Font> ("Fonts/Whiffy");
			RectTransform new_menu_text_trans = new_menu_text.GetComponent<RectTransform>();
			new_menu_text_trans.sizeDelta = new Vector2(270, new_menu_text_trans.rect.height);
		
		}//end of for loop
		
		Scrollbar scroll_bar = transform.Find ("Canvas/Scrollbar").GetComponent<Scrollbar>();
		// Starts the scrollbar at almost its maximum value.
		scroll_bar.value = 0.9999f;

	}//end of start void


	private void Number_Button_Select(int number)
	{
		if(ApplicationModel.game_sound)
		{
			GameObject playsound = (GameObject)GameObject.Instantiate(Resources.Load("Play_My_Sound"));
			playsound.GetComponent<Play_My_Sound>().sound_name = "MenuPop1";
		}

		// The index and text are only stored; whoever reads them decides what happens next.
		return_number = number;
		return_value = options[number];
	}

	private void Back_Button_Action()
	{
		Application.LoadLevel("Resized");
	}



}//end of select number
