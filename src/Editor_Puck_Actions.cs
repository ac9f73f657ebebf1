using UnityEngine;

/// <summary>
/// Lets a puck be deleted or picked up by clicking it, according to the editor mode.
/// </summary>
public class Editor_Puck_Actions : MonoBehaviour {
	Editor_Camera edit_cam;
	public bool picked_me_up;

	// Use this for initialization
	void Start () {
		edit_cam=GameObject.Find("Main Camera").GetComponent<Editor_Camera>();

	}
	
	// Update is called once per frame
	void Update () {
		if(picked_me_up){
			transform.position=edit_cam.moving_puck;
		}
	}
	void OnMouseDown(){
		if(ApplicationModel.editor_mode==2){
			//delete me :(
			Destroy(gameObject);
		}
		if(ApplicationModel.editor_mode==1){
			//move me :)
			if(!edit_cam.pickup){
				Debug.Log("Moving");
				edit_cam.pickup=true;
				picked_me_up=true;
			}else if(picked_me_up){
				// A second click drops the puck where it is.
				edit_cam.pickup=false;
				picked_me_up=false;
			}
		}
	}


}
