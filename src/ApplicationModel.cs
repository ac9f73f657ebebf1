//A simple class that will hold data to be shared between variables since static data will persist between levels

using UnityEngine;

/// <summary>
/// Every member is static, so the class is used through its name and holds one shared copy of each
/// value for the whole program.
/// </summary>
public class ApplicationModel
{
	public static bool debug_mode = false;
	public static bool networked_game = false;
	public static bool hosting_network_game = false;
	public static bool slider_in_motion = false;
	public static bool hide_buttons = false;
	/// <summary>
	/// Set to true by Add_Commentary each time it builds a message.
	/// </summary>
	public static bool wait_for_screen_message = false;
	public static int victory_message = 0;
	public static int editor_mode = 0;
	public static bool go_to_challenge_screen = false;
	public static bool go_to_single_player_screen = false;
	public static bool online_mode_enabled = false;
	public static int puck_sounds_playing = 0;
	public static bool no_ads = false;
	public static bool post_puck_messages = false;
	public static bool hide_tutorials = false;
	public static bool showing_tutorial = false;


	/// <summary>
	/// All four sensitivity values start at zero until something assigns them.
	/// </summary>
	public static float shuffle_sensitivity = 0.0f;
	public static float angle_sensitivity = 0.0f;
	public static float cross_sensitivity = 0.0f;
	public static float dutch_sensitivity = 0.0f;

	public static string version_control = "1.0.3";
	/// <summary>
	/// Default skin names, "red" for this side and "blue" for the opponent.
	/// </summary>
	public static string puck_skin = "red";
	public static string puck_skin_opp = "blue";
	public static bool game_sound = true;
	public static bool game_music = true;

	public static float ad_time = -1.0f;
}
