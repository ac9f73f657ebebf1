/*
 * Builds the end-of-game screen once, in Start, from the shared ApplicationModel values.
 * victory_message picks the branch: 1 for a local win, 2 for an opponent win, anything else for an
 * error. Each branch sets the message, textures on the two board pieces named Top1 and SadTop1,
 * and possibly a cheering sound. A non-default puck skin hides that piece's cylinder mesh and puts
 * a textured Top prefab in its place. Load_Main_Menu leaves the scene when called from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class Victory_Scripts : MonoBehaviour {
	/// <summary>
	/// Holds the Text component of the Victory_Message object, which is found in Start.
	/// </summary>
	Text victory_text;

	// Use this for initialization
	void Start () {

		// Sets the tops on the board
		MeshRenderer top_renderer = GameObject.Find("Top1:pCylinder1").GetComponent<MeshRenderer>();
		// GameObject.Find needs the exact name, colon included; if it returns null, the
		// GetComponent call throws a NullReferenceException.
		MeshRenderer sad_top_renderer = GameObject.Find("SadTop1:pCylinder1").GetComponent<MeshRenderer>();
		// Reading renderer.material gives that renderer its own material instance, so SetTexture
		// below changes only this piece.
		Material top_material = top_renderer.material;
		Material sad_top_material = sad_top_renderer.material;

		// Load Materials from Resources.
		Texture2D blue_texture = Resources.Load<Texture2D>("Boards/Materials/BlueTop1");
		Texture2D red_texture = Resources.Load<Texture2D>("Boards/Materials/RedTop1");

		victory_text = GameObject.Find ("Victory_Message").GetComponent<Text>();

		 // Only 1 and 2 are recognised; 0 or any other value falls through to the error branch.
		 if (ApplicationModel.victory_message == 1) {
			// Local player won: the player's red on Top1, the opponent's blue on SadTop1
			top_material.SetTexture("_MainTex", red_texture);
			sad_top_material.SetTexture("_MainTex", blue_texture);
			victory_text.text = "Congratulations\nYou Won!";

			// sound_name is set straight after Instantiate, before the new object's first frame
			// runs.
			GameObject playMySound = Instantiate(Resources.Load("Play_My_Sound")) as GameObject;
			Play_My_Sound pms = playMySound.GetComponent<Play_My_Sound>();
			pms.sound_name = "CrowdCheering";

			// "red" is the local player's default skin; any other value, for example "gold", loads
			// the texture at "Boards/Tops/Designs/gold" onto a new Top.
			if (ApplicationModel.puck_skin != "red"){

				GameObject top_cylinder = GameObject.Find ("Top1:pCylinder1");
				
				MeshFilter meshfilter = top_cylinder.GetComponent ("MeshFilter") as MeshFilter;
				// Clearing the mesh hides the original cylinder while keeping its transform, so
				// the transform can still act as the parent.
				meshfilter.mesh = null;

				GameObject NewTop = Instantiate(Resources.Load("Boards/Tops/Top")) as GameObject;
				// The parent is set before the local values so that the position, scale and
				// rotation below are measured in the cylinder's space.
				NewTop.transform.parent = top_cylinder.transform;
				NewTop.transform.localPosition = new Vector3(0.0663f, 0.57257f, 0.0f);
				NewTop.transform.localScale = new Vector3(0.9038389f, 0.9038389f, 0.9038389f);
				NewTop.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

				string puck_name = "Boards/Tops/Designs/" + ApplicationModel.puck_skin;
				Texture2D puck_skin_media = Resources.Load<Texture2D>(puck_name);
				// GetComponentInChildren returns the first MeshRenderer on the prefab instance or
				// its children, and that renderer receives the design texture.
				MeshRenderer new_top_renderer = NewTop.GetComponentInChildren<MeshRenderer>();
				new_top_renderer.material.SetTexture("_MainTex", puck_skin_media);

			}

			// "blue" is the opponent's default skin; any other value reskins SadTop1 with the same
			// steps.
			if (ApplicationModel.puck_skin_opp != "blue"){
				
				GameObject top_cylinder = GameObject.Find ("SadTop1:pCylinder1");
				
				MeshFilter meshfilter = top_cylinder.GetComponent ("MeshFilter") as MeshFilter;
				meshfilter.mesh = null;

				GameObject NewTop = Instantiate(Resources.Load("Boards/Tops/Top")) as GameObject;
				NewTop.transform.parent = top_cylinder.transform;
				NewTop.transform.localPosition = new Vector3(0.0663f, 0.57257f, 0.0f);
				NewTop.transform.localScale = new Vector3(0.9038389f, 0.9038389f, 0.9038389f);
				NewTop.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
				
				string puck_name = "Boards/Tops/Designs/" + ApplicationModel.puck_skin_opp;
				Texture2D puck_skin_media = Resources.Load<Texture2D>(puck_name);
				MeshRenderer new_top_renderer = NewTop.GetComponentInChildren<MeshRenderer>();
				new_top_renderer.material.SetTexture("_MainTex", puck_skin_media);
				
			}
		} else if (ApplicationModel.victory_message == 2) {
			// Other player won
			victory_text.text = "Too bad!\nYour opponent won!";
			// On a loss the colours swap, so the local player's skin goes on SadTop1 and the
			// opponent's goes on Top1.
			top_material.SetTexture("_MainTex", blue_texture);
			sad_top_material.SetTexture("_MainTex", red_texture);

			if (ApplicationModel.puck_skin != "red"){
				
				GameObject top_cylinder = GameObject.Find ("SadTop1:pCylinder1");
				
				MeshFilter meshfilter = top_cylinder.GetComponent ("MeshFilter") as MeshFilter;
				meshfilter.mesh = null;

				GameObject NewTop = Instantiate(Resources.Load("Boards/Tops/Top")) as GameObject;
				NewTop.transform.parent = top_cylinder.transform;
				NewTop.transform.localPosition = new Vector3(0.0663f, 0.57257f, 0.0f);
				NewTop.transform.localScale = new Vector3(0.9038389f, 0.9038389f, 0.9038389f);
				NewTop.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
				
				string puck_name = "Boards/Tops/Designs/" + ApplicationModel.puck_skin;
				Texture2D puck_skin_media = Resources.Load<Texture2D>(puck_name);
				MeshRenderer new_top_renderer = NewTop.GetComponentInChildren<MeshRenderer>();
				new_top_renderer.material.SetTexture("_MainTex", puck_skin_media);
				
			}
			
			if (ApplicationModel.puck_skin_opp != "blue"){
				
				GameObject top_cylinder = GameObject.Find ("Top1:pCylinder1");
				
				MeshFilter meshfilter = top_cylinder.GetComponent ("MeshFilter") as MeshFilter;
				meshfilter.mesh = null;

				GameObject NewTop = Instantiate(Resources.Load("Boards/Tops/Top")) as GameObject;
				NewTop.transform.parent = top_cylinder.transform;
				NewTop.transform.localPosition = new Vector3(0.0663f, 0.57257f, 0.0f);
				NewTop.transform.localScale = new Vector3(0.9038389f, 0.9038389f, 0.9038389f);
				NewTop.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
				
				string puck_name = "Boards/Tops/Designs/" + ApplicationModel.puck_skin_opp;
				Texture2D puck_skin_media = Resources.Load<Texture2D>(puck_name);
				MeshRenderer new_top_renderer = NewTop.GetComponentInChildren<MeshRenderer>();
				new_top_renderer.material.SetTexture("_MainTex", puck_skin_media);
				
			}
		} else {
			// Something went horribly wrong
			victory_text.text = "Error! Error!\nWho won?";
			// As on a win, this puts the red texture on Top1 and blue on SadTop1.
			top_material.SetTexture("_MainTex", red_texture);
			// The error branch gives the same red and blue layout as a win but never replaces
			// either mesh.
			sad_top_material.SetTexture("_MainTex", blue_texture);

			// Here the cheer is created only when game_sound is true; the win branch creates it
			// without this check.
			if(ApplicationModel.game_sound) {
				GameObject playMySound = Instantiate(Resources.Load("Play_My_Sound")) as GameObject;
				Play_My_Sound pms = playMySound.GetComponent<Play_My_Sound>();
				pms.sound_name = "CrowdCheering";
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Load_Main_Menu() {
		// Loads the scene named "Resized" by name, replacing this scene.
		Application.LoadLevel("Resized");
	}
}
