using UnityEngine;
using UnityEngine.UI;

public class Multiplayer_Join : MonoBehaviour {

	private GameObject host_panel;
	private Canvas host_list;
	private HostData[] hostList;
	// The list the join buttons were built from; a button's index points into it.
	private HostData[] shown_hosts;
	private Main_Menu_Controls main_menu;
	private string typeName = "ShuffleMaster";
	private float polling_timer;
	/// <summary>
	/// The number of hosts the buttons show, -1 before the first list arrives; that first list
	/// always builds buttons, even an empty one.
	/// </summary>
	private int current_hosts = -1;

	// Use this for initialization
	void Start () {
		current_hosts = -1;
		main_menu = GameObject.Find("MainMenuControls").GetComponent<Main_Menu_Controls>();
		host_panel = GameObject.Find("HostsPanel");
		host_list = GameObject.Find("HostsList").GetComponent<Canvas>();
		//Initially hide it
		host_list.active = false;

		RefreshHostList();

	}

	public void Display_Join_Panel(){
		//Hide the Main Menu
		main_menu.Hide_Menu();
		host_list.active = true;
	}

	public void Hide_Join_Panel(){
		host_list.active = false;
	}

	public void RefreshHostList()
	{
		MasterServer.RequestHostList(typeName);
	}
	
	void OnMasterServerEvent(MasterServerEvent msEvent)
	{
		if (msEvent == MasterServerEvent.HostListReceived)
		{
			hostList = MasterServer.PollHostList();
		}

	}
	
	private void JoinServer(HostData hostData)
	{
		Network.Connect(hostData);
	}
	
	void OnConnectedToServer()
	{	
		Debug.Log("Server Joined");
	}

	//Show the joining dialog
	private void Display_Remote_Game_Screen(){
		host_list.active = true;
	}

	void Update(){
		//Update hostList every 5 seconds, and the buttons with each new list
		if (Network.isClient == false && Network.isServer == false)
		{
			// polling_timer starts at 0, so the first refresh in Update happens on the very first
			// frame.
			polling_timer -= Time.deltaTime;
			if (polling_timer < 0f)
			{
				polling_timer = 5f;
				RefreshHostList();
			}
			if (hostList != null){
				// The buttons are rebuilt for each new list, so a host swapped for another gets
				// its own button.
				if (hostList != shown_hosts)
				{
					current_hosts = hostList.Length;
					Update_Host_List();
				}
			}
		}
	}

	private void Update_Host_List(){
		// This line dereferences hostList before the null check below, so it needs a non-null
		// list. Update guarantees that.
		Debug.Log("Hosts found: " + hostList.Length);
		if (hostList == null)
		{
			return;
		}
		
		float pos_y = 0f;
		float height_buffer = 250f;

		// The old list's buttons go, so no stale button stays on the panel.
		foreach (Transform old_button in host_panel.transform)
		{
			Destroy(old_button.gameObject);
		}
		shown_hosts = hostList;

		for (int i=0; i<hostList.Length; i++)
		{
			Debug.Log("Making: " + hostList[i].gameName);
			GameObject Main_Object = new GameObject();
			Main_Object.transform.parent = host_panel.gameObject.transform;
			Main_Object.name = "Join game button";
			Main_Object.AddComponent<CanvasRenderer>();
			Main_Object.AddComponent<Image>();

			//Add a button
			Button button = Main_Object.AddComponent<Button>();
			// The index is copied into a local variable so each lambda keeps its own value instead
			// of sharing the loop variable.
			int sendInt = i;
			button.onClick.AddListener( () => Connect_To_Game(sendInt) );

			//Position it
			var rect_main = Main_Object.GetComponent<RectTransform>();
			rect_main.localPosition = new Vector2(0f,pos_y);
			// Buttons are stacked downward 250 units apart: the first at 0, the second at -250,
			// and so on.
			pos_y -= height_buffer;
			rect_main.localScale = new Vector2(2f,2f);
			rect_main.sizeDelta = new Vector2(300f,100f);

			//Child in a text
			GameObject button_text = new GameObject();
			button_text.transform.parent = button.gameObject.transform;
			//Add a text Renderer
			Text buttonTextDisplay = button_text.AddComponent<Text>();
			buttonTextDisplay.alignment = TextAnchor.MiddleCenter;
			buttonTextDisplay.color = Color.black;
			//Choose a font
			buttonTextDisplay.font = Resources.Load<Font>("Fonts/Whiffy");
			buttonTextDisplay.text = "Local: " + hostList[i].gameName;
			//Size the rect
			var rect_text = buttonTextDisplay.GetComponent<RectTransform>();
			rect_text.sizeDelta = new Vector2(270f,rect_text.rect.height);
			
		}
		
	}


	private void Connect_To_Game(int index){
		Debug.Log("Button " + index + " pressed!");
		ApplicationModel.networked_game = true;
		// The index refers to the list the buttons were built from, whatever a later poll brings.
		JoinServer (shown_hosts [index]);
		Hide_Join_Panel ();

		//Load the networked game controls
		GameObject network_sync = (GameObject)Instantiate(Resources.Load("Network_Sync"));
		network_sync.name = "Network_Sync";
		// The joining side is side 2, as Network_Sync_Control sets it on its own path.
		network_sync.GetComponent<Network_Sync_Control>().my_network_id = 2;
		main_menu.New_Network_Game();
	}
	
}
