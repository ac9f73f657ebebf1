/*
 * Copies the full screen into tex after the camera renders, once for each time grab_screen is set,
 * and raises texture_ready once the copy is applied.
 */
using UnityEngine;

public class Produce_Render : MonoBehaviour {
	public bool grab_screen = false;
	public bool texture_ready = false;
	public Texture2D tex;

	// Use this for initialization
	void Start () {
		tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	}
	
	void OnPostRender()
	{
		if(grab_screen) {
			Debug.Log ("Screen grab");
			// Cleared before reading, so one request produces exactly one capture.
			grab_screen = false;
			tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height), 0, 0);
			tex.Apply();
			texture_ready = true;
			
		}
	}

}//end of produce render
