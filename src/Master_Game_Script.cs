using UnityEngine;

/// <summary>
/// This class has no behaviour yet. Its Start and Update methods are empty.
/// </summary>
public class Master_Game_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
