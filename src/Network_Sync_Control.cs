/*
 * Carries the state two networked players share, using Unity's legacy networking. It hosts or
 * finds games through the master server and builds a join button for each listed host. It
 * exchanges shots, moves, camera angles, puck positions and game settings by RPC. Each send method
 * calls an RPC on the other peers, and the matching receiver only stores the arguments and raises
 * a public flag, so other components must poll and clear those flags. Readiness is a round trip:
 * Request_Status asks the peer, whose Send_Status replies with its own player_ready through
 * Recieve_Status, which sets opponent_ready here.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

public class Network_Sync_Control : MonoBehaviour {
	/// <summary>
	/// 1 for the host, 2 for a joining client, and -1 until either happens.
	/// </summary>
	public int my_network_id = -1;
	public bool player_ready;
	/// <summary>
	/// Written only by Recieve_Status, so it reflects the peer's flag as of its last reply.
	/// </summary>
	public bool opponent_ready;
	
	
	/// <summary>
	/// -999 until hosting or joining, then 1 on both sides.
	/// </summary>
	public int current_throwing_player = -999;
	
	
	
	private Main_Menu_Controls main_menu;
	private HostData[] hostList;
	// The list the join buttons were built from; a button's index points into it.
	private HostData[] shown_hosts;
	private bool display_network_screen;
	private bool network_connected;
	private bool host_screen_loaded;
	private int current_hosts = -1;
	private int game_search_type = -1;
	
	private GameObject hostslist;
	private Canvas hostslist_canvas;
	
	private bool wait_screen;
	private GameObject wait_screen_object;
	private GameObject scanning_screen;
	
	/// <summary>
	/// Set together with the three fields below by Accept_Shot; those fields hold the received shot
	/// only while this is true.
	/// </summary>
	public bool accepted_shot;
	public Vector3 accepted_location;
	public Vector3 accepted_power;
	public int accepted_direction;
	
	public Vector3 moved_location;
	public bool moved_flag;
	
	private string gameName;
	private string typeName;
	
	
	//This is the timer for how many seconds between scanning servers
	private float polling_timer;
	
	public bool move_slider;
	public int new_move_location;
	public Vector3 new_move_position;
	
	/// <summary>
	/// Last string received through Accept_Puck_Locations; because it is sent buffered, a peer that
	/// joins later also receives it.
	/// </summary>
	public string remote_locations;
	public string local_locations;
	
	public bool new_throw = false;
	public bool accept_control = false;
	
	//fancy front end control
	public bool new_camera_angle = false;
	public int new_camera_angle_position;
	
	public bool delete_puck = false;
	
	public bool display_message = false;
	
	public bool set_game_type = false;
	public int set_pucks_per_round = -1;
	public int set_score_per_game = -1;
	public bool set_shuffle_game = false;
	public bool set_cross_game = false;
	public bool set_angle_game = false;
	
	
	
	void Awake()
	{
		// Every RPC below goes through this NetworkView, so it must exist before any send.
		this.gameObject.AddComponent<NetworkView>();
		player_ready = false;
		opponent_ready = false;
	}//end of awake
	
	
	//start of network functions
	
	private void Update()
	{
		// While the host screen is wanted, the list canvas and the searching overlay are created
		// once and afterwards only re-enabled.
		if(display_network_screen)
		{
			if(!host_screen_loaded)
			{
				hostslist = (GameObject)GameObject.Instantiate(Resources.Load("HostsList"));
				hostslist.name = "HostsList";
				host_screen_loaded = true;
				hostslist_canvas = hostslist.GetComponent<Canvas>();
				hostslist_canvas.enabled = true;
				scanning_screen = (GameObject)GameObject.Instantiate(Resources.Load("Searching"));
				
				current_hosts = -1;
				
				RefreshHostList();
			}
			else
			{
				hostslist_canvas.enabled = true;
			}


			// Scanning runs only before this peer is a client or a server, and it refreshes the
			// master server list every 5 seconds.
			if(!Network.isClient && !Network.isServer)
			{
				polling_timer -= Time.deltaTime;
				if(polling_timer < 0)
				{
					polling_timer = 5.0f;
					RefreshHostList();
				}
				if(hostList != null)
				{
					
					// Buttons are rebuilt for each new list, so a host replaced by another one
					// is shown.
					if(hostList != shown_hosts)
					{
						// The comparison above is by reference, so a new list object triggers a
						// rebuild even when it holds the same hosts.
						current_hosts = hostList.Length;
						Update_Host_List();
						
					}
				}


			}//end of network State
			
		}
		else
		{
			// Hiding keeps the list object, so a later display only re-enables it; the searching
			// overlay is destroyed.
			if(host_screen_loaded)
			{
				hostslist_canvas.enabled = false;
				UnityEngine.Object.Destroy(scanning_screen);

			}
			
		}


		// A host has no list to search, so the overlay is removed as soon as hosting starts.
		if((scanning_screen != null) && (ApplicationModel.hosting_network_game))
		{
			UnityEngine.Object.Destroy(scanning_screen);
		}
		
	}//end of updata voiid
	
	
	
	/// <summary>
	/// Opens the host screen only when no connection exists yet and records the game type; returns
	/// whether a connection is already up.
	/// </summary>
	public bool Establish_Connection(string game_type)
	{
		if(!network_connected)
		{
			display_network_screen = true;
		}
		else
		{
			display_network_screen = false;
		}
		
		typeName = game_type;
		
		return network_connected;
	}//end of establish Connection
	
	
	
	public void Player_Ready()
	{
		player_ready = true;
	}//end of Player Ready
	
	public void Player_Not_Ready()
	{
		player_ready = false;
	}
	
	
	public void Request_Status()
	{
		// The peer answers from Send_Status, which does not read the bool sent here.
		networkView.RPC ("Send_Status", RPCMode.Others, player_ready);
	}
	
	[RPC]
	public void Send_Status(bool opponent_st)
	{
		// Replies with this side's readiness, which the caller stores as opponent_ready.
		networkView.RPC ("Recieve_Status", RPCMode.Others, player_ready);
		
	}
	
	
	[RPC]
	public void Recieve_Status(bool opponent_st)
	{
		opponent_ready = opponent_st;
		
	}//end of Recieve Status
	
	
	//syncronization and to fire slider
	
	
	
	[RPC]
	public void Accept_Shot(Vector3 start_location, Vector3 power, int direction)
	{
		accepted_location = start_location;
		accepted_power = power;
		accepted_direction = direction;
		accepted_shot = true;
	}
	
	public void Send_Shot(Vector3 start_location, Vector3 power, int direction)
	{
		networkView.RPC ("Accept_Shot", RPCMode.Others, start_location, power, direction);
	}
	
	
	[RPC]
	public void Move_Puck(Vector3 move_location)
	{
		moved_location = move_location;
		moved_flag = true;
	}
	
	public void Send_Move(Vector3 move_location)
	{
		networkView.RPC ("Move_Puck", RPCMode.Others, move_location);
	}
	
	
	public void Open_Multiplayer_Session()
	{
		typeName = "Shuffleboard";
		gameName = SystemInfo.deviceModel;
		
		
		// Allows 4 connections on port 25000 and turns on NAT when the machine has no public
		// address; the host then registers under the Shuffleboard type with the device model as
		// its name.
		Network.InitializeServer(4, 25000, !Network.HavePublicAddress());
		MasterServer.RegisterHost(typeName, gameName);
		
	}//end of open Multiplayer Session
	
	
	/// <summary>
	/// Unity calls this once the server is up; the host becomes player 1 and throws first.
	/// </summary>
	void OnServerInitialized()
	{
		Debug.Log ("Server Initializied");
		ApplicationModel.hosting_network_game = true;
		ApplicationModel.networked_game = true;
		
		network_connected = true;
		display_network_screen = false;
		my_network_id = 1;
		current_throwing_player = 1;
	}//end of on server initialized
	
	private void Update_Host_List()
	{
		string hosts_found_message = "Hosts found: ";
		int host_count = hostList.Length;
		
		Debug.Log (hosts_found_message + host_count.ToString());
		
		if(hostList == null)
		{
			return;
		}
		
		// The old list's buttons go, so no stale button stays on the list.
		foreach (Transform old_button in hostslist_canvas.transform)
		{
			// Destroys every child of the list canvas before the new buttons are made.
			UnityEngine.Object.Destroy(old_button.gameObject);
		}
		// Stored so that a button's index keeps pointing at the list it was built from even after
		// hostList is replaced.
		shown_hosts = hostList;

		//initialiize stuff
		float button_position_y = 0.0f;
		float button_y_offset = 250.0f;
		
		
		for (int count = 0; count < hostList.Length; count++)
		{
			Debug.Log ("Making: " + hostList[count].gameName);
			// A copy per iteration, because otherwise the lambda would capture the shared loop
			// variable and every button would use its final value.
			int host_button_number = count;
			
			//make a new game object for image and place it on the board
			GameObject new_browser_button = new GameObject();
			new_browser_button.transform.parent = hostslist_canvas.transform;
			
			new_browser_button.name = "Join game button";
			
			
			new_browser_button.AddComponent<CanvasRenderer>();
			Image new_browser_image = new_browser_button.AddComponent<Image>();
			Button new_browser_Button = new_browser_button.AddComponent<Button>();
			new_browser_Button.onClick.AddListener(() => Connect_To_Game(host_button_number));
			
			RectTransform new_browser_transform = new_browser_button.GetComponent<RectTransform>();
			new_browser_transform.localPosition = new Vector2(0.0f, button_position_y);
			// Buttons stack downward 250 units apart: 0, -250, -500, and so on.
			button_position_y -= button_y_offset;
			new_browser_transform.localScale = new Vector2(2.0f,2.0f);
			
			new_browser_transform.sizeDelta = new Vector2(300, 100);
			
			//////////////////////////////
			//lest draw the title text
			//////////////////////////////
			
			GameObject browser_button_text = new GameObject();
			
			browser_button_text.transform.parent = new_browser_Button.gameObject.transform;
			
			Text new_menu_text = browser_button_text.AddComponent<Text>();
			new_menu_text.alignment = TextAnchor.MiddleCenter;
			new_menu_text.color = Color.black;
			new_menu_text.font = Resources.Load <Font> ("Fonts/Whiffy");
			new_menu_text.text = "Local: " + hostList[count].gameName;
			
			RectTransform new_menu_text_trans = new_menu_text.GetComponent<RectTransform>();
			new_menu_text_trans.sizeDelta = new Vector2(270, new_menu_text_trans.rect.height);
			
		}//end of for loop
		
		
		
	}
	
	private void Connect_To_Game(int index)
	{
		Debug.Log ("Button "  + index.ToString() + " pressed!");
		ApplicationModel.networked_game = true;
		ApplicationModel.hosting_network_game = false;
		// The joiner is player 2, and player 1 throws first, as on the host.
		my_network_id = 2;
		current_throwing_player = 1;
		JoinServer(shown_hosts[index]);
		
	}
	
	public void RefreshHostList()
	{
		typeName = "Shuffleboard";
		MasterServer.RequestHostList(typeName);
	}
	
	private void OnMasterServerEvent(MasterServerEvent msEvent)
	{
		// hostList is replaced only when a list is received; Update compares it by reference to
		// decide on a rebuild.
		if (msEvent == MasterServerEvent.HostListReceived)
			hostList = MasterServer.PollHostList();
	}
	
	void JoinServer(HostData hostData)
	{
		Network.Connect(hostData);
	}

	/// <summary>
	/// Unity calls this on the client after Network.Connect succeeds.
	/// </summary>
	void OnConnectedToServer()
	{
		network_connected = true;
		
		
		Debug.Log ("Server Joined");
	}//end of connect to server
	
	
	
	public void Send_Movement(int camera_location, Vector3 slider_location)
	{
		networkView.RPC ("Recieve_Movement", RPCMode.Others, camera_location, slider_location);
	}//end of send move
	
	
	
	[RPC]
	public void Recieve_Movement(int camera_location, Vector3 slider_location)
	{
		new_move_location = camera_location;
		new_move_position = slider_location;
		move_slider = true;
	}//end of recieve move
	
	
	public void Send_Debug_Message(string message)
	{
		// Buffered, so peers that connect later also receive the message.
		networkView.RPC ("Network_Debug", RPCMode.OthersBuffered, message);
	}//end of send debug mesage
	
	
	[RPC]
	public void Network_Debug(string network_debug_message)
	{
		Debug.Log ("Network: " + network_debug_message);
	}//end of netowkr debug
	
	
	public void Send_Puck_Locations(string puck_locations)
	{
		networkView.RPC ("Accept_Puck_Locations", RPCMode.OthersBuffered, puck_locations);
	}//end of send puck locations
	
	[RPC]
	public void Accept_Puck_Locations(string puck_locations)
	{
		remote_locations = puck_locations;
	}//end of accept puck locations
	
	
	public void Send_Control_To_Opponent()
	{
		// The receiver sets both accept_control and new_throw for its own code to act on.
		networkView.RPC ("Accept_Control", RPCMode.OthersBuffered);
	}//end of send control to opponent
	
	[RPC]
	public void Accept_Control()
	{
		accept_control = true;
		new_throw = true;
	}//end of accet control
	
	
	
	public void Send_Camera_Change(int new_camera_angle)
	{
		networkView.RPC ("Accept_Camera_Change", RPCMode.OthersBuffered, new_camera_angle);
	}
	
	[RPC]
	public void Accept_Camera_Change(int camera_angle)
	{
		new_camera_angle_position = camera_angle;
		new_camera_angle = true;
	}
	
	
	
	
	public void Delete_Puck()
	{
		networkView.RPC ("Delete_Remote_Puck", RPCMode.OthersBuffered);
	}//send delete
	
	[RPC]
	public void Delete_Remote_Puck()
	{
		delete_puck = true;
	}//end of delete remote puck
	
	
	public void Display_Throw_Message()
	{
		networkView.RPC ("Display_Remote_Message", RPCMode.OthersBuffered);
	}//send display
	
	[RPC]
	public void Display_Remote_Message()
	{
		display_message = true;
	}//end of display remote message
	
	/// <summary>
	/// Settings are sent buffered, so a client that joins after the host set them still receives
	/// them; Get_Game_Type only stores them behind set_game_type.
	/// </summary>
	public void Send_Game_Type(int pucks_per_round, int score_per_game, bool shufflegame, bool crossgame, bool anglegame)
	{
		networkView.RPC ("Get_Game_Type", RPCMode.OthersBuffered, pucks_per_round, score_per_game, shufflegame, crossgame, anglegame);
	}//end of send correct game 
	
	[RPC]
	public void Get_Game_Type(int pucks_per_round, int score_per_game, bool shufflegame, bool crossgame, bool anglegame)
	{
		set_game_type = true;
		set_pucks_per_round = pucks_per_round;
		set_score_per_game = score_per_game;
		set_cross_game = crossgame;
		set_shuffle_game = shufflegame;
		set_angle_game = anglegame;
		
	}//end of get Correct	
	
	
	
	
	

}//end of network sync control
