/*
 * Plays two-device network games in one process: the second device is a deactivated
 * Network_Sync_Control whose NetworkView is linked to the real one. Calls made on it therefore
 * reach this side, and what this side sends shows up in its fields. The tests cover the hosting
 * and joining sides of the board game, then the older host and join menus.
 * MasterServer.RegisterHost entries make hosts visible to the join list, and
 * Buttons_After_A_Second_Host adds one more and waits for the list to be polled again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Network_Tests : Game_Test
{
	/// <summary>After a second host has registered and the next poll has come, the join buttons' texts.</summary>
	static string[] Buttons_After_A_Second_Host(string game_type)
	{
		MasterServer.RegisterHost(game_type, "Third device");
		// 260 frames are enough for the join list to poll again and add a button for the new host.
		Scenes.Step(260);
		return Object.FindObjectsOfType<Button>().Where(b => b.name == "Join game button").Select(b => b.GetComponentInChildren<Text>().text).ToArray();
	}

	/// <summary>The other device's sync object, its view linked to this one's.</summary>
	static Network_Sync_Control Other_Device(Network_Sync_Control local)
	{
		GameObject other = Scenes.Make("Other device");
		Network_Sync_Control peer = other.AddComponent<Network_Sync_Control>();
		// Inactive, so the peer's own frame updates do not run; it acts only through the calls the
		// test makes on it.
		other.SetActive(false);
		NetworkView.Link(local.GetComponent<NetworkView>(), other.GetComponent<NetworkView>());
		return peer;
	}

	[Fact]
	public void Board_game_for_two_from_the_hosting_side()
	{
		Open_Menu();
		Find<CrossBoard_Loader>("CrossBoard_Load").Load_Crossboard();
		Scenes.Step(3);
		// Before a session is open, the searching overlay is shown.
		Assert.NotNull(GameObject.Find("Searching(Clone)"));
		Network_Sync_Control sync = Find<Network_Sync_Control>("Network_Sync");
		Network_Sync_Control other = Other_Device(sync);

		sync.Open_Multiplayer_Session();
		Assert.True(Network.isServer && ApplicationModel.hosting_network_game);
		// The host takes network id 1; the joining side gets 2.
		Assert.Equal(1, sync.my_network_id);
		Scenes.Step(2);
		Assert.Null(GameObject.Find("Searching(Clone)"));
		// Choosing the first option in each of three menus sets the game, which reaches the peer
		// as one puck per round and one point per game with only the cross-game flag set.
		Scenes.Choose(0);
		Scenes.Choose(0);
		Scenes.Choose(0);
		Assert.True(other.set_game_type);
		Assert.Equal((1, 1, false, true, false), (other.set_pucks_per_round, other.set_score_per_game, other.set_shuffle_game, other.set_cross_game, other.set_angle_game));

		Scenes.Step(60);
		// Readiness arrives only after the peer calls Player_Ready.
		Assert.False(sync.opponent_ready);
		other.Player_Ready();
		Scenes.Step(60);
		Assert.True(sync.opponent_ready);
		Assert.True(Find<Image>("Icon").enabled);

		// The first puck is the other side's: this side's copy follows the positions sent.
		Cross_Game_Controls game = Find<Cross_Game_Controls>("CrossGame Controls");
		Cross_Slider_Controller theirs = game.sliders_in_play[0];
		Assert.False(game.transmitting);
		// Entries end in '#', each an index followed by X, Y and Z values. Entry 0 moves the other
		// side's puck, while entry 1 has an unreadable X and leaves remote_location_of_puck[1] at
		// zero.
		other.Send_Puck_Locations("0X39Y0.85Z2#9X1Y1Z1#1Xa.Y2Z3#");
		// Camera position 2 is applied to the other side's puck as its current_location.
		other.Send_Camera_Change(2);
		Scenes.Step(2);
		Assert.Equal(new Vector3(39f, 0.85f, 2f), theirs.transform.position);
		Assert.Equal(Vector3.zero, game.remote_location_of_puck[1]);
		Assert.Equal(2, theirs.current_location);

		// Their throw over, this side takes the turn, sends its positions and hands the turn back.
		other.Send_Control_To_Opponent();
		Scenes.Step(3);
		// Once control is handed over, this side transmits, counts itself as the throwing player
		// and sends its own position string.
		Assert.True(game.transmitting);
		Assert.Equal(1, sync.current_throwing_player);
		Assert.StartsWith("0X", other.remote_locations);
		// The shared Play_Until throws for the player until the turn has gone back to the peer.
		Play_Until(game, () => other.accept_control);
		Assert.True(other.new_camera_angle);
		Assert.True(other.display_message);
	}

	[Fact]
	public void Board_game_for_two_from_the_joining_side()
	{
		// Registered before the menu opens, so the join list shows it on its first poll.
		MasterServer.RegisterHost("Shuffleboard", "Other device");
		Open_Menu();
		Find<CrossBoard_Loader>("CrossBoard_Load").Load_Shuffleboard_MultiPlayer();
		// The multiplayer loader hides the two-player canvas at once, before any frame runs.
		Assert.False(Find<Canvas>("Two_Player").enabled);
		Scenes.Step(3);
		Network_Sync_Control sync = Find<Network_Sync_Control>("Network_Sync");
		Network_Sync_Control host = Other_Device(sync);
		Assert.Equal("Local: Other device", GameObject.Find("Join game button").GetComponentInChildren<Text>().text);
		Assert.Equal(new[] { "Local: Other device", "Local: Third device" }, Buttons_After_A_Second_Host("Shuffleboard"));

		Find<Button>("Join game button").onClick.Invoke();
		Assert.True(Network.isClient);
		Assert.Equal(2, sync.my_network_id);
		Assert.False(ApplicationModel.hosting_network_game);
		Scenes.Step(2);

		// Two pucks per round shows up as round_slider_count 4, and 3 becomes points_per_game.
		host.Send_Game_Type(2, 3, false, true, false);
		host.Player_Ready();
		Scenes.Step(60);
		Cross_Game_Controls game = Find<Cross_Game_Controls>("CrossGame Controls");
		Assert.Equal(4, game.round_slider_count);
		Assert.Equal(3, game.points_per_game);
		Assert.True(game.crossboard && !game.shuffleboard);
		Assert.True(sync.opponent_ready);
		Assert.True(game.transmitting);
		// The first slider belongs to id 2, this device, so the joining side throws first.
		Assert.Equal(2, game.sliders_in_play[0].current_player_id);

		// This side's puck into ring 5, then theirs into ring 1, nearer the origin: the rings rule,
		// and this side leads by 5.
		Vector3 start = game.sliders_in_play[0].transform.position;
		// The flick starts at the puck's own height on the same fixed x as the later flick.
		Scenes.Flick(new Vector3(38.974f, start.y, -6.8f), new Vector3(38.974f, start.y, -6.4f), 5);
		Play_Until(game, () => host.accept_control && game.count_index == 1);
		Assert.True(game.sliders_in_play[0].cross_score_5);
		// The host's reported position places its puck at index 1.
		host.Send_Puck_Locations("1X36.7Y0.85Z2.74#");
		Scenes.Step(30);
		host.Send_Control_To_Opponent();
		Play_Until(game, () => game.count_index == 2);
		Scenes.Step();
		// On the joining device, the red labels belong to the other side and the blue ones to this
		// side.
		Assert.Equal(("Them: ", "0", "You: ", "5"), (Text_Of("Red_Score"), Text_Of("Red_Round"), Text_Of("Blue_Score"), Text_Of("Blue_Round")));

		// This side's second puck stops short; their last stays on its run; this side wins the match.
		start = game.sliders_in_play[2].transform.position;
		Scenes.Flick(new Vector3(38.974f, start.y, -6.8f), new Vector3(38.974f, start.y, -6.5f), 6);
		Play_Until(game, () => game.count_index == 3);
		host.Send_Control_To_Opponent();
		Play_Until(game, () => Application.loadedLevelName == "VictoryPuck");
		Scenes.Step();
		Assert.Equal("Congratulations\nYou Won!", Text_Of("Victory_Message"));
	}

	[Fact]
	public void Older_host_and_join_menu_start_the_older_network_game()
	{
		Open_Menu();
		Scenes.older_network_menu.SetActive(true);
		Scenes.Step(2);
		// Opening the older host session marks the game both hosted and networked, and lists this
		// device under "ShuffleMaster".
		Only<Multiplayer_Host>().Open_Multiplayer_Session();
		Assert.True(ApplicationModel.hosting_network_game && ApplicationModel.networked_game);
		MasterServer.RequestHostList("ShuffleMaster");
		Assert.Equal(SystemInfo.deviceName, MasterServer.PollHostList().Single().gameName);
		Scenes.Step();
		Network_Sync_Control sync = Find<Network_Sync_Control>("Network_Sync");
		Network_Sync_Control other = Other_Device(sync);
		other.Player_Ready();
		Scenes.Step(60);
		// On the hosting device, the red score is this side's.
		Assert.StartsWith("You: 0", Text_Of("Red_Score"));

		// This side throws its own red puck and the shot goes to the other side.
		Slider_Controller mine = Only<Slider_Controller>();
		// A forward flick sets this side's puck moving, and the same shot is received by the peer.
		Scenes.Flick(new Vector3(0f, 1.63f, 1.3f), new Vector3(0f, 1.63f, 1.9f));
		Assert.True(mine.GetComponent<Rigidbody>().velocity.z > 0f);
		Assert.True(other.accepted_shot && other.accepted_power.z > 0f);

		// A shot from the other side moves its blue puck here.
		for (int frame = 0; frame < 1000 && Object.FindObjectsOfType<Slider_Controller>().Length < 2; frame++) Scenes.Step();
		Slider_Controller theirs = Find<Slider_Controller>("BluePuck 1");
		// A power of 600 along z moves the blue puck forward here within three frames.
		other.Send_Shot(new Vector3(0f, 1.6339f, 1.6f), new Vector3(0f, 0f, 600f), 0);
		Scenes.Step(3);
		Assert.True(theirs.transform.position.z > 1.6f);
		Assert.True(theirs.GetComponent<Rigidbody>().velocity.z > 0f);

		// Empties the engine so the joining half runs as a new start.
		Scenes.Register();
		MasterServer.RegisterHost("ShuffleMaster", "Other device");
		Main_Menu_Controls menu = Open_Menu();
		Scenes.older_network_menu.SetActive(true);
		Scenes.Step(2);
		Multiplayer_Join join = Only<Multiplayer_Join>();
		join.Display_Join_Panel();
		Assert.False(menu.menu_canvas.enabled);
		Assert.Equal("Local: Other device", GameObject.Find("Join game button").GetComponentInChildren<Text>().text);
		Assert.Equal(new[] { "Local: Other device", "Local: Third device" }, Buttons_After_A_Second_Host("ShuffleMaster"));
		Find<Button>("Join game button").onClick.Invoke();
		Assert.True(Network.isClient && ApplicationModel.networked_game);
		Assert.Equal(2, Find<Network_Sync_Control>("Network_Sync").my_network_id);
		// Joining closes the host list.
		Assert.Null(GameObject.Find("HostsList"));
		Scenes.Step();
		Assert.Single(Object.FindObjectsOfType<Network_Game_Controls>());
	}
}
