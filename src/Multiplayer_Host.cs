using UnityEngine;

public class Multiplayer_Host : MonoBehaviour {

	private Main_Menu_Controls main_menu;
	private string typeName = "ShuffleMaster";
	private string gameName = "GameShuffleMaster";

	// Use this for initialization
	void Start () {
		Debug.Log (SystemInfo.deviceName);
		main_menu = GameObject.Find("MainMenuControls").GetComponent<Main_Menu_Controls>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open_Multiplayer_Session(){
		gameName = SystemInfo.deviceName;
		// There are up to 4 connections on port 25000. NAT punchthrough is used only when the
		// device lacks a public address.
		Network.InitializeServer(4, 25000, !Network.HavePublicAddress()); //This line can be hacked to NOT require an internet connection i.e. for a LAN
		// typeName must match the value Multiplayer_Join uses in RequestHostList, or the host will
		// not be listed.
		MasterServer.RegisterHost(typeName, gameName);
	}
	
	/// <summary>
	/// Unity calls this after InitializeServer succeeds. Only then does the host switch into the
	/// network game.
	/// </summary>
	private void OnServerInitialized()
	{	
		Debug.Log("Server Initializied");
		ApplicationModel.hosting_network_game = true;
		ApplicationModel.networked_game = true;
		//Load the networked game controls
		GameObject network_sync = (GameObject)Instantiate(Resources.Load("Network_Sync"));
		network_sync.name = "Network_Sync";
		// The hosting side is side 1, as Network_Sync_Control sets it on its own path.
		network_sync.GetComponent<Network_Sync_Control>().my_network_id = 1;
		main_menu.New_Network_Game();
	}
}
