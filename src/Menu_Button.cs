/*
 * Button handler that reloads the Resized scene.
 */
using UnityEngine;

public class Menu_Button : MonoBehaviour {

	public void Game_Menu_Button (){
		Application.LoadLevel ("Resized");
	}
}
