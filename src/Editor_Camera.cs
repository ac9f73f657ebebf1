/*
 * Drives the board editor's camera and puck placement from mouse and touch input. Each frame it
 * raycasts the pointer onto layer 10, keeping moving_puck current while pickup is set. It pans the
 * camera on a right-drag or a finished touch, and in create mode it places an EditorPuck at the
 * clicked board point and keeps it in pucks. Editor_Puck_Actions reads pickup, moving_puck and the
 * editor mode. SaveBoard writes the pucks that remain, and the Load methods swap the room and set
 * board_type, which picks the file prefix.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class Editor_Camera : MonoBehaviour {
	public List<GameObject> pucks;
	private float cam_speed=0.01f;
	Vector3 screen_touch_begin;
	Vector3 screen_touch_ended;
	private float mouse_cooldown=0.5f;
	public bool pickup;
	Text editor_message;
	int board_type=1;
	public Vector3 moving_puck;
	void Start () {
		pucks=new List<GameObject>();
		// Fixed starting pose: the pan code below only changes x and z, so the height and the
		// 27-degree tilt stay as set here.
		transform.position=new Vector3(38.85f,2.6f,-3.5f);
		transform.eulerAngles=new Vector3(27,0,0);
		editor_message=GameObject.Find("Editor_Mode_Message").GetComponent<Text>();
		editor_message.text="Create";
		ApplicationModel.editor_mode=0;
	}
	// Update is called once per frame
	void Update () {

		if(pickup){
			RaycastHit h;
			//find a new position
			Ray r=Camera.main.ScreenPointToRay(Input.mousePosition);
			// 1 << 10 is 1024, a mask that lets the ray hit colliders on layer 10 only.
			int layerMask = 1 << 10;
			// Moved pucks follow this point each frame; if the ray misses, the point stays where
			// it was.
			if(Physics.Raycast(r,out h, 100.0f, layerMask)){
				moving_puck=h.point;
			}
		}
		if(Input.GetMouseButton(1)){
			//right mouse click moves camera ; computer only
			Vector2 mouse_pos=Input.mousePosition;
			float dest_x=0;
			float dest_z=0;
			// The step depends only on which quadrant of the screen the pointer is in, not on its
			// distance from the centre: with the pointer in the lower left, the camera moves by
			// -0.01 on x and z every frame the button is held.
			if(mouse_pos.x<Screen.width/2f){
				dest_x=-1.0f*cam_speed;
			}else{
				dest_x=cam_speed;
			}
			if(mouse_pos.y<Screen.height/2f){
				dest_z=-1.0f*cam_speed;
			}else{
				dest_z=cam_speed;
			}
			transform.position=new Vector3(transform.position.x+dest_x,transform.position.y,transform.position.z+dest_z);
		}
		// The cooldown keeps running down while the button is up, so a click after a pause of 0.5
		// seconds is taken at once, while a held button places at most one puck per 0.5 seconds.
		mouse_cooldown-=Time.deltaTime;
		if(Input.GetMouseButton(0) && mouse_cooldown<0){
			// Clicks in the top fifth of the screen are ignored: on a screen 1000 pixels high,
			// only y below 800 counts.
			if(Input.mousePosition.y<Screen.height*0.8f){
				mouse_cooldown=0.5f;
				RaycastHit hit;
				//find a new position
				Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
				int layerMask = 1 << 10;
				bool on_board=Physics.Raycast(ray,out hit, 100.0f, layerMask);
				moving_puck=hit.point;
				//create a new puck
				switch(ApplicationModel.editor_mode){
				case 0:
					// A click that misses the board places nothing.
					if(!on_board){
						break;
					}
					GameObject p=(GameObject)Instantiate(Resources.Load("EditorPuck"));
					p.transform.position=hit.point;
					pucks.Add(p);
					break;
				case 1:
					break;
				case 2:
					break;
				}

			}
		}

		//now, if there's touch drag, move the camera
		int i = 0;
		while (i < Input.touchCount)
		{
			Touch touch=Input.touches[i];
			Vector3 t_pos=touch.position;
			if (touch.phase == TouchPhase.Began)
			{
				screen_touch_begin = t_pos;
			}
			// A whole touch gives one 0.01 step however long the swipe: begin x 300 and end x 200
			// give dest_x +0.01, while begin y 100 and end y 400 give dest_z +0.01.
			if (touch.phase == TouchPhase.Ended)
			{
				screen_touch_ended = t_pos;
				float dest_x=0;
				float dest_z=0;
				if(screen_touch_begin.x>screen_touch_ended.x){
					dest_x=cam_speed;
				}else if(screen_touch_begin.x<screen_touch_ended.x){
					dest_x=-1.0f*cam_speed;
				}
				if(screen_touch_begin.y>screen_touch_ended.y){
					dest_z=-1.0f*cam_speed;
				}else if(screen_touch_begin.y<screen_touch_ended.y){
					dest_z=cam_speed;
				}
				transform.position=new Vector3(transform.position.x+dest_x,transform.position.y,transform.position.z+dest_z);
				screen_touch_begin=screen_touch_ended;
			}
			if(touch.phase==TouchPhase.Canceled){
			}
			i++;
		}
	}
	public void CreateMode(){
		ApplicationModel.editor_mode=0;
		editor_message.text="Create";
	}
	public void MoveMode(){
		ApplicationModel.editor_mode=1;
		editor_message.text="Move";
	}
	public void DeleteMode(){
		ApplicationModel.editor_mode=2;
		editor_message.text="Delete";
	}
	public void SaveBoard(){
		Debug.Log("Saveboard");
		string board_layout="CB";

		switch(board_type){
		case 1:
			board_layout="CB";
			break;			
		case 2:
			board_layout="SB";
			break;
		case 3:
			board_layout="AB";
			break;
		}

		int pc=0;
		//compute number of good pucks
		for(int i=0;i<pucks.Count;i++){
			if(pucks[i]!=null){
				pc++;
			}
		}

		if(pc>0){
			//prepare to write to a file :)
			string fn="BoardLayouts/"+board_layout+pc.ToString()+Random.Range(1111,9999).ToString();
			// On a name clash a longer name is used.
			if (File.Exists(fn))
			{
				Debug.Log (fn+" already exists.");
				fn=fn+Random.Range(9999,99999).ToString();
			}
			StreamWriter writer = File.CreateText(fn);
			for(int i=0;i<pucks.Count;i++){
				if(pucks[i]!=null){
					float x=pucks[i].transform.position.x;
					float z=pucks[i].transform.position.z;
					// Each puck becomes one line of the form X:<x>|Z:<z>; the height is not saved.
					string write_string="X:"+x.ToString()+"|Z:"+z.ToString();
					writer.WriteLine(write_string);
				}
			}
			writer.Close();
		}
	}


	public void Load_Shuffleboard(){
		Clear_Boards();
		// The instance is renamed so Clear_Boards can find it by name, since Instantiate gives
		// clones a (Clone) suffix.
		GameObject shuffleboardroom=(GameObject)Instantiate(Resources.Load("Rooms/ShuffleboardRoom"));
		shuffleboardroom.name="ShuffleboardRoom";
		board_type=2;

	}

	public void Load_Crossboard(){
		Clear_Boards();
		GameObject crossboardroom=(GameObject)Instantiate(Resources.Load("Rooms/CrossboardRoom"));
		crossboardroom.name="CrossboardRoom";
		board_type=1;

	}
	public void Load_Angleboard(){
		Clear_Boards();
		GameObject angleboardroom=(GameObject)Instantiate(Resources.Load("Rooms/AngleBoardRoom"));
		angleboardroom.name="AngleBoardRoom";
		board_type=3;

	}

	private void Clear_Boards(){
		GameObject crossboardroom=GameObject.Find("CrossboardRoom");
		if(crossboardroom!=null){
			Destroy(crossboardroom.gameObject);
		}

		GameObject angleboardroom=GameObject.Find("AngleBoardRoom");
		if(angleboardroom!=null){
			Destroy(angleboardroom.gameObject);
		}

		GameObject shuffleboardroom=GameObject.Find("ShuffleboardRoom");
		if(shuffleboardroom!=null){
			Destroy(shuffleboardroom.gameObject);
		}

	}

}
