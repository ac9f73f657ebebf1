/*
 * Runs the main menu scene. Start signs in to Google Play Games when the network is reachable,
 * starts banner ads, reads or seeds the PlayerPrefs settings into ApplicationModel, finds the
 * scene's UI objects, and may jump straight to the challenge or single-player screen. The public
 * methods are UI handlers: they switch Canvases found by object name and create prefabs from
 * Resources (text reader, puck selection, options, tutorials, challenge select, game controls).
 * Several fields (menu_canvas, game_gui, end_game, click_source) are set only in Start, so the
 * handlers assume Start has already run. Each frame, Update ties the achievements and leaderboards
 * buttons to online mode and refreshes the banner every 20 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Unity adds an AdMobPlugin when this component is attached, and AdMob() uses that one.
/// </summary>
[RequireComponent(typeof(AdMobPlugin))]public class Main_Menu_Controls : MonoBehaviour {

	private const string INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	/// <summary>
	/// Set true by Hide_Menu and when Start creates the background, and false by Show_Menu and
	/// Load_Challenge.
	/// </summary>
	public bool main_menu_displayed;
	public bool single_menu_displayed;
	public bool multi_menu_displayed;
	/// <summary>
	/// The open Display_Readable instance; each Display_* method replaces it, and
	/// Close_Readable_Main_Menu destroys it.
	/// </summary>
	private GameObject credits;
	/// <summary>
	/// The PuckSelection instance shared by Puck_Select and Puck_Select_Opp; Close_Puck_Select
	/// destroys it.
	/// </summary>
	private GameObject puckselect;
	private AudioSource click_source;
	private AudioClip click_clip;
	private Button achievements;
	private Button leaderboards;

	/// <summary>
	/// Created once in Start and destroyed by Clear_Menus.
	/// </summary>
	private GameObject background;

	//Hold the previous menu value when calling readable
	public int previous_menu;

	//Access to game variables
	private Text red_text;
	private Text blue_text;
	//Store the controls object
	private GameObject gamecontrols;
	//Menu canvas store + method variables
	public Canvas menu_canvas;
	//Victory screen
	private Canvas end_game;
	private Text victory_message;
	//Game GUI canvas
	private Canvas game_gui;
	//Challenge screen options
	private GameObject challenge_screen;
	private GameObject tutorial_handler;

	//ADVERTISING
	private AdMobPlugin admob;

	//Player Colours
	private Image red_button;
	private Image blue_button;

	// Use this for initialization
	void Start () {

		// With no network, ads and online mode are both switched off, so Update disables the
		// social buttons and never calls Check_Ads.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			//Authenticate the player
			PlayGamesPlatform.DebugLogEnabled = true;
			// Activate makes Play Games the Social platform, so the Social calls below and in
			// View_Leaderboards and View_Achievements go through it.
			PlayGamesPlatform.Activate();
			
			// Only a successful sign-in sets online mode, which enables the achievements and
			// leaderboards buttons in Update.
			Social.localUser.Authenticate( (bool success) => { 
				// The callback arrives later; Update reads this flag every frame, so the buttons
				// become usable once sign-in succeeds.
				ApplicationModel.online_mode_enabled = success;
			});

			if (!ApplicationModel.no_ads)
			{
				// AdMob sets ApplicationModel.ad_time, which starts the 20 second refresh cycle in
				// Check_Ads.
				AdMob();
			}
		} else 
		{
			// This also stops Update from calling Check_Ads, because admob is assigned only inside
			// AdMob.
			ApplicationModel.no_ads = true;
			ApplicationModel.online_mode_enabled = false;
		}

		//Remove debug options not in debug mode
		if (ApplicationModel.debug_mode == false)
		{
			GameObject not_in_debug_mode = GameObject.Find("Editor");
			not_in_debug_mode.active = false;
		}

		//Check if there is a preference for puck messages, otherwise start the default
		// 0 = Off, 1 = On
		if (!PlayerPrefs.HasKey("PostPuckMessages")){
			// A missing key means first run: the default is written and saved, so the read below
			// always finds a value.
			PlayerPrefs.SetInt("PostPuckMessages",1);
			PlayerPrefs.Save ();
		}

		// Only the value 1 turns messages on; any other stored value counts as off.
		if (PlayerPrefs.GetInt("PostPuckMessages") == 1)
		{
			ApplicationModel.post_puck_messages = true;
		} else {
			ApplicationModel.post_puck_messages = false;
		}

		//Check if there is a preference for game sound, otherwise start the default
		// 0 = Off, 1 = On
		if (!PlayerPrefs.HasKey("GameSound")){
			PlayerPrefs.SetInt("GameSound",1);
			PlayerPrefs.Save ();
		}

		if (PlayerPrefs.GetInt("GameSound") == 1)
		{
			ApplicationModel.game_sound = true;
		} else {
			ApplicationModel.game_sound = false;
		}

		//Check if there is a preference for game music, otherwise start the default
		// 0 = No, 1 = Music
		if (!PlayerPrefs.HasKey("GameMusic")){
			PlayerPrefs.SetInt("GameMusic",1);
			PlayerPrefs.Save ();
		}

		// The menu music starts only here; Clear_Menus stops it.
		if (PlayerPrefs.GetInt("GameMusic") == 1)
		{
			ApplicationModel.game_music = true;
			GameObject.Find ("Main_Menu").GetComponent<AudioSource>().Play ();
		} else {
			ApplicationModel.game_music = false;
		}

		//TOUCHY STUFF
		if (!PlayerPrefs.HasKey("Shuffle_Sense")){
			// Each touch sensitivity defaults to 10 when no value is stored.
			PlayerPrefs.SetFloat("Shuffle_Sense",10f);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey("Angle_Sense")){
			PlayerPrefs.SetFloat("Angle_Sense",10f);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey("Cross_Sense")){
			PlayerPrefs.SetFloat("Cross_Sense",10f);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey("Dutch_Sense")){
			PlayerPrefs.SetFloat("Dutch_Sense",10f);
			PlayerPrefs.Save ();
		}

		// The seeding above guarantees the keys exist, so these checks always pass and the stored
		// floats are copied.
		if (PlayerPrefs.HasKey("Shuffle_Sense")){
			ApplicationModel.shuffle_sensitivity = PlayerPrefs.GetFloat("Shuffle_Sense");
		}
		if (PlayerPrefs.HasKey("Angle_Sense")){
			ApplicationModel.angle_sensitivity = PlayerPrefs.GetFloat("Angle_Sense");
		}
		if (PlayerPrefs.HasKey("Cross_Sense")){
			ApplicationModel.cross_sensitivity = PlayerPrefs.GetFloat("Cross_Sense");
		}
		if (PlayerPrefs.HasKey("Dutch_Sense")){
			ApplicationModel.dutch_sensitivity = PlayerPrefs.GetFloat("Dutch_Sense");
		}

		//SCORES OF THE GAMES
		if (!PlayerPrefs.HasKey("ShuffleLevel")){
			// The level keys are seeded with 0 and written to disk by the single Save further
			// down.
			PlayerPrefs.SetInt("ShuffleLevel",0);
		}
		if (!PlayerPrefs.HasKey("AngleLevel")){
			PlayerPrefs.SetInt("AngleLevel",0);
		}
		if (!PlayerPrefs.HasKey("CrossLevel")){
			PlayerPrefs.SetInt("CrossLevel",0);
		}
		if (!PlayerPrefs.HasKey("BounceLevel")){
			PlayerPrefs.SetInt("BounceLevel",0);
		}

		//Check whether to show tutorials
		if (!PlayerPrefs.HasKey("HideTutorials"))
		{
			// A missing key is stored as 0 (tutorials shown); any nonzero value hides them.
			PlayerPrefs.SetInt("HideTutorials",0);
			ApplicationModel.hide_tutorials = false;
		} else if(PlayerPrefs.GetInt("HideTutorials") == 0){
			ApplicationModel.hide_tutorials = false;
		}else {
			ApplicationModel.hide_tutorials = true;
		}

		//Check the player puck skins
		if (!PlayerPrefs.HasKey("PlayerSkin"))
		{
			// On first run, the ApplicationModel default skin is written out; after that, the
			// saved skin overrides the default.
			PlayerPrefs.SetString("PlayerSkin",ApplicationModel.puck_skin);
		} else {
			ApplicationModel.puck_skin = PlayerPrefs.GetString("PlayerSkin");
		}
		if (!PlayerPrefs.HasKey("PlayerSkinOpp"))
		{
			PlayerPrefs.SetString("PlayerSkinOpp",ApplicationModel.puck_skin_opp);
		} else {
			ApplicationModel.puck_skin_opp = PlayerPrefs.GetString("PlayerSkinOpp");
		}

		// Flushes the level, tutorial and skin keys, which were set above without their own Save.
		PlayerPrefs.Save ();

		// This must come after the skins are loaded so that the selection buttons show the chosen
		// designs.
		Load_Player_Colours ();

		achievements = GameObject.Find("Achievements").GetComponent<Button>();
		leaderboards = GameObject.Find("Leaderboards").GetComponent<Button>();

		Text version_text = GameObject.Find("Version_Text").GetComponent<Text>();
		version_text.text = "Version " + ApplicationModel.version_control + ".";

		//Startup handler for click sounds
		click_source = gameObject.AddComponent <AudioSource>();
		// The clip is loaded once here; Menu_Click replays it.
		click_clip = Resources.Load<AudioClip>("Sounds/MenuClick1");
		click_source.clip = click_clip;

		//Grab the menu canvas
		menu_canvas = GameObject.Find("Main_Menu").GetComponent<Canvas>();

		//Grab the game canvas and disable it
		game_gui = GameObject.Find("Score_GUI").GetComponentInChildren<Canvas>();
		// The score GUI stays hidden until New_Game or New_Network_Game enables it.
		game_gui.enabled = false;
		//Won score text
		red_text = GameObject.Find("Red_Score").GetComponent<Text>();
		blue_text = GameObject.Find("Blue_Score").GetComponent<Text>();
		red_text = GameObject.Find("Red_Score").GetComponent<Text>();
		blue_text = GameObject.Find("Blue_Score").GetComponent<Text>();

		//Grab victory screen and hide it
		victory_message = GameObject.Find("VictoryMessage").GetComponent<Text>();
		end_game = GameObject.Find("GameOver").GetComponent<Canvas>();
		// The victory canvas stays hidden until GameOver enables it.
		end_game.enabled = false;

		//Startup background
		if (background == null)
		{
			// Created from a Resources prefab and renamed; Clear_Menus destroys it when leaving
			// the menu.
			background = (GameObject)Instantiate(Resources.Load("Menu_Background"));
			main_menu_displayed = true;
			background.name = "BackgroundAnimation";
		}

		//If we have a challenge from an external play call, and we are hooked into the board challenges, go straight there
		if (ApplicationModel.go_to_challenge_screen){
			// The flag is cleared before the jump, so the next Start, for example after Reset_Game
			// reloads the scene, opens the normal menu.
			ApplicationModel.go_to_challenge_screen = false;
			Load_Challenge();
		}

		//If we have been asked to go to the single player screen, go straight there
		if (ApplicationModel.go_to_single_player_screen){
			ApplicationModel.go_to_single_player_screen = false;
			Single_Player_Menu();
		}

		//FIRST RUN TUTORIALS
		// After a redirect above the menu canvas is hidden, and that screen shows its own tutorial.
		if (!ApplicationModel.hide_tutorials && menu_canvas.enabled)
		{
			Display_Tutorial("Main_Menu");
		}
		
	}

	/// <summary>
	/// Runs every frame, so button state follows online_mode_enabled as soon as the sign-in
	/// callback changes it.
	/// </summary>
	void Update (){
		if (ApplicationModel.online_mode_enabled)
		{
			achievements.interactable = true;
			leaderboards.interactable = true;
		} else {
			achievements.interactable = false;
			leaderboards.interactable = false;
		}

		//Interstitial Ads
		if (!ApplicationModel.no_ads)
		{
			Check_Ads();
		}
	}

	/// <summary>
	/// Shows the One_Player canvas; Hide_Menu hides the main menu and also the Tournament_Mode and
	/// Free_Play canvases.
	/// </summary>
	public void Single_Player_Menu(){
		Canvas popup_file = GameObject.Find("One_Player").GetComponent<Canvas>();
		popup_file.enabled = true;
		Hide_Menu();

		//FIRST RUN TUTORIALS
		if (!ApplicationModel.hide_tutorials)
		{
			Display_Tutorial("Single_Player_Menu");
		}
	}

	/// <summary>
	/// Hides only the single-player canvas; Main_Menu is what brings the main menu back.
	/// </summary>
	public void Single_Player_Menu_Hide(){
		Canvas popup_file = GameObject.Find("One_Player").GetComponent<Canvas>();
		popup_file.enabled = false;

	}

	public void Two_Player_Menu(){
		Canvas popup_file = GameObject.Find("Two_Player").GetComponent<Canvas>();
		popup_file.enabled = true;
		Hide_Menu();
	}

	public void Two_Player_Menu_Hide(){
		Canvas popup_file = GameObject.Find("Two_Player").GetComponent<Canvas>();
		popup_file.enabled = false;
	}

	/// <summary>
	/// Returns from either submenu by hiding both popups and re-enabling the main menu canvas.
	/// </summary>
	public void Main_Menu(){
		Canvas popup_file = GameObject.Find("One_Player").GetComponent<Canvas>();
		popup_file.enabled = false;
		Canvas popup_file2 = GameObject.Find("Two_Player").GetComponent<Canvas>();
		popup_file2.enabled = false;
		Show_Menu();
	}
	
	public void Reset_Game(){
		// Reloading the scene runs Start again, including its redirect flags and first-run
		// tutorial.
		Application.LoadLevel("Resized");
	}
	
	public void New_Game(){
		// The instance is kept so that End_Game can destroy it; only the last one created is
		// tracked.
		gamecontrols = (GameObject)Instantiate(Resources.Load("Game_Controls"));
		// Hides the Canvas on this object itself, which End_Game enables again.
		gameObject.GetComponent<Canvas>().enabled = false;
		game_gui.enabled = true;
	}

	public void New_Network_Game(){
		gamecontrols = (GameObject)Instantiate(Resources.Load("Network_Game_Controls"));
		gameObject.GetComponent<Canvas>().enabled = false;
		game_gui.enabled = true;
	}

	/// <summary>
	/// Replaces the in-game GUI with the victory canvas; End_Game closes it.
	/// </summary>
	public void GameOver(string message){
		victory_message.text = message;
		end_game.enabled = true;
		game_gui.enabled = false;
	}

	//Load the menu
	public void End_Game(){
		//READ THE FINAL SCORE
		Text red_text_file = GameObject.Find("Red_Score").GetComponent<Text>();
		// End_Game expects New_Game or New_Network_Game to have run first, because the Destroy
		// below uses the gamecontrols they set.
		Text blue_text_file = GameObject.Find("Blue_Score").GetComponent<Text>();
		red_text_file = GameObject.Find("Red_Score").GetComponent<Text>();
		blue_text_file = GameObject.Find("Blue_Score").GetComponent<Text>();

		//CLOSE THE GAME
		Destroy(gamecontrols.gameObject);

		//SHOW THE MENU
		gameObject.GetComponent<Canvas>().enabled = true;
		end_game.enabled = false;
	}

	//Hide the menu
	public void Hide_Menu(){
		// Besides the main canvas, this also closes Tournament_Mode and Free_Play, so any screen
		// opened after it starts without those submenus.
		menu_canvas.enabled = false;
		main_menu_displayed = true;
		Canvas canvas_to_load = GameObject.Find("Tournament_Mode").GetComponent<Canvas>();
		canvas_to_load.enabled = false;
		Canvas freeplay_to_load = GameObject.Find("Free_Play").GetComponent<Canvas>();
		freeplay_to_load.enabled = false;
	}

	public void Show_Menu(){
		// Only the main canvas is re-enabled; popups opened elsewhere keep their state.
		menu_canvas.enabled = true;
		main_menu_displayed = false;
	}

	/// <summary>
	/// Leaves the menu: stops the music, removes the background and closes the tournament and free
	/// play canvases.
	/// </summary>
	public void Clear_Menus(){
		//CLOSE OPENING MUSIC
		GameObject.Find ("Main_Menu").GetComponent<AudioSource>().Stop ();

		// A destroyed Unity object compares equal to null, so repeated calls skip the Destroy.
		if (background != null)
		{
			Destroy(background);
		}
		Canvas canvas_to_load = GameObject.Find("Tournament_Mode").GetComponent<Canvas>();
		canvas_to_load.enabled = false;
		Canvas freeplay_to_load = GameObject.Find("Free_Play").GetComponent<Canvas>();
		freeplay_to_load.enabled = false;
	}

	public void Menu_Click(){
		if (ApplicationModel.game_sound)
		{
			// click_source is created in Start, so Menu_Click must not run before Start.
			click_source.Play();
		}
	}

	//Load the editor
	public void Load_Editor(){
		Application.LoadLevel("Editor");
	}

	//Load the challenge screen
	public void Load_Challenge(){
		// Hides the menu and the single-player popup, then creates Challenge_Select, which
		// Clear_Challenge later destroys.
		menu_canvas.enabled = false;
		main_menu_displayed = false;

		//FIRST RUN TUTORIALS
		if (!ApplicationModel.hide_tutorials)
		{
			Display_Tutorial("Challenge_Screen");
		}

		//Load in the challenge screen
		Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
		single_player_canvas.enabled = false;
		challenge_screen = (GameObject)Instantiate(Resources.Load("Challenge_Select"));
	}

	public void Clear_Challenge(){
		Clear_Menus();
		if (challenge_screen != null){
			Destroy(challenge_screen.gameObject);
		}
	}

	public void Reset_PlayerPrefs(){
		// This removes every key; the defaults are written again only the next time Start runs.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	private void AdMob ()
	{
		// RequireComponent ensures the AdMobPlugin component is present on this object.
		admob = gameObject.GetComponent<AdMobPlugin> ();

		admob.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.SMART_BANNER, true, string.Empty, false);
		admob.RequestAd();
		admob.ShowBanner();
		// Records when the banner was last shown; Check_Ads measures its 20 seconds from this
		// time.
		ApplicationModel.ad_time = Time.time;

	}

	public void Display_Credits(){
		//READ THE CREDITS
		Hide_Menu ();
		TextAsset readable_object = Resources.Load<TextAsset>("Credits/credit_text");

		credits = (GameObject)Instantiate(Resources.Load("Display_Readable"));
		credits.GetComponent<Text_Window_Controller>().text_to_display = readable_object.text;
		// 1 tells Close_Readable_Main_Menu to restore the main menu.
		previous_menu = 1;
	}

	public void Display_RulesShuffle(){
		//READ THE RULES
		Hide_Menu ();
		Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
		single_player_canvas.enabled = false;
		TextAsset readable_object = Resources.Load<TextAsset>("Credits/shuffle_text");

		credits = (GameObject)Instantiate(Resources.Load("Display_Readable"));
		credits.GetComponent<Text_Window_Controller>().text_to_display = readable_object.text;
		// 2 tells Close_Readable_Main_Menu to restore the single-player popup, because the rules
		// are opened from there.
		previous_menu = 2;
	}

	public void Display_RulesCross(){
		//READ THE RULES
		Hide_Menu ();
		Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
		single_player_canvas.enabled = false;
		TextAsset readable_object = Resources.Load<TextAsset>("Credits/cross_text");
		
		credits = (GameObject)Instantiate(Resources.Load("Display_Readable"));
		credits.GetComponent<Text_Window_Controller>().text_to_display = readable_object.text;
		previous_menu = 2;
	}

	public void Display_RulesAngle(){
		//READ THE RULES
		Hide_Menu ();
		Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
		single_player_canvas.enabled = false;
		TextAsset readable_object = Resources.Load<TextAsset>("Credits/angle_text");
		
		credits = (GameObject)Instantiate(Resources.Load("Display_Readable"));
		credits.GetComponent<Text_Window_Controller>().text_to_display = readable_object.text;
		previous_menu = 2;
	}

	public void Display_RulesDutch(){
		//READ THE RULES
		Hide_Menu ();
		Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
		single_player_canvas.enabled = false;
		TextAsset readable_object = Resources.Load<TextAsset>("Credits/dutch_text");
		
		credits = (GameObject)Instantiate(Resources.Load("Display_Readable"));
		credits.GetComponent<Text_Window_Controller>().text_to_display = readable_object.text;
		previous_menu = 2;
	}

	public void Display_RulesChallenge(){
		//READ THE RULES
		Hide_Menu ();
		Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
		single_player_canvas.enabled = false;
		TextAsset readable_object = Resources.Load<TextAsset>("Credits/challenge_text");
		
		credits = (GameObject)Instantiate(Resources.Load("Display_Readable"));
		credits.GetComponent<Text_Window_Controller>().text_to_display = readable_object.text;
		previous_menu = 2;
	}

	public void Close_Readable_Main_Menu(){
		//CLOSE THE READER
		Destroy(credits);
		// When the value is 0 or anything else, only the reader is closed and no menu is shown
		// again.
		if (previous_menu == 1)
		{
			Show_Menu();
		} else if (previous_menu == 2) {
			Canvas single_player_canvas = GameObject.Find("One_Player").GetComponent<Canvas>();
			single_player_canvas.enabled = true;
		}
		// Reset to 0, so a second close without a new Display_* call restores nothing.
		previous_menu = 0;
	}

	//Select players puck
	public void Puck_Select(){
		Hide_Menu ();
		puckselect = (GameObject)Instantiate(Resources.Load("PuckSelection"));
	}
	
	public void Close_Puck_Select(){
		Destroy(puckselect);
		// Colours are reloaded so the main menu buttons show the skin just picked, for either
		// player or opponent.
		Load_Player_Colours ();
		Show_Menu();
	}

	//Selection opponent puck
	public void Puck_Select_Opp(){
		Hide_Menu ();
		puckselect = (GameObject)Instantiate(Resources.Load("PuckSelection"));
		// Marks this selection as the opponent's puck; the prefab and close path are the same as
		// for Puck_Select.
		puckselect.GetComponent<Puck_Selection>().select_opp = true;
	}

	//Load the puck colours on the main menu
	private void Load_Player_Colours(){
		//Puck Select Image
		red_button = GameObject.Find("PuckSelectRed").GetComponent<Image>();
		blue_button = GameObject.Find("PuckSelectBlue").GetComponent<Image>();
		
		// The default names "red" and "blue" keep the button's existing sprite. Any other name,
		// such as "x", loads "Boards/Tops/Designs/x" and wraps the whole texture in a sprite with
		// a centre pivot at 50 pixels per unit.
		if (ApplicationModel.puck_skin != "red"){
			Texture2D texture = Resources.Load<Texture2D>("Boards/Tops/Designs/" + ApplicationModel.puck_skin);
			Sprite puck_button  = Sprite.Create(texture, new Rect(0, 0, texture.width,texture.height),new Vector2(0.5f,0.5f),50f);
			red_button.sprite = puck_button;
		}
		
		if (ApplicationModel.puck_skin_opp != "blue"){
			Texture2D texture = Resources.Load<Texture2D>("Boards/Tops/Designs/" + ApplicationModel.puck_skin_opp);
			Sprite puck_button  = Sprite.Create(texture, new Rect(0, 0, texture.width,texture.height),new Vector2(0.5f,0.5f),50f);
			blue_button.sprite = puck_button;
		}
	}

	public void View_Leaderboards(){
		// This goes through Play Games after Activate; the button can only be pressed while online
		// mode is on.
		Social.ShowLeaderboardUI ();
	}

	public void View_Achievements(){
		Social.ShowAchievementsUI ();
	}

	public void Display_Options(){
		Hide_Menu ();
		// The options instance is not stored here.
		Instantiate(Resources.Load("OptionsMenu"));
	}

	/// <summary>
	/// Swaps the single-player popup for Tournament_Mode; Hide_Menu and Clear_Menus close it again.
	/// </summary>
	public void Tournament_Menu(){
		Canvas popup_file = GameObject.Find("One_Player").GetComponent<Canvas>();
		popup_file.enabled = false;
		Canvas tournament_file = GameObject.Find("Tournament_Mode").GetComponent<Canvas>();
		tournament_file.enabled = true;
	}

	public void Freeplay_Menu(){
		Canvas popup_file = GameObject.Find("One_Player").GetComponent<Canvas>();
		popup_file.enabled = false;
		Canvas tournament_file = GameObject.Find("Free_Play").GetComponent<Canvas>();
		tournament_file.enabled = true;
	}

	//TUTORIAL DISPLAY
	public void Display_Tutorial(string tutorial_type){
		// Each call creates a new Tutorial Manager; tutorial_handler keeps only the most recent
		// one.
		tutorial_handler = (GameObject)Instantiate(Resources.Load("Tutorial/Tutorial Manager"));
		//Set up the tutorial
		tutorial_handler.GetComponent<Tutorial_Manager>().screen_descriptor = tutorial_type;
	}

	//Take care of ads intervals (if set)
	private void Check_Ads(){
		// An ad_time of -1 turns the timer off. For example, with ad_time at 5, the next banner
		// request comes on the first frame after 25 seconds.
		if (ApplicationModel.ad_time != -1f){
			//Show the ad after time period has elapsed
			if( Time.time > ApplicationModel.ad_time + 20f ){
				admob.RequestAd();
				admob.ShowBanner();
				// Restarting the interval from now gives one refresh per 20 seconds instead of one
				// every frame.
				ApplicationModel.ad_time = Time.time;
			}

		}
	}




	
}
