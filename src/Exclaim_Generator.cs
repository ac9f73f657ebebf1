/*
 * Animates an exclamation word letter by letter on the child canvas. Start builds two UI Text
 * objects for each character, a front copy and a back copy, laid out in a centred row. Update
 * waits out the optional start delay, then lets each letter, after its stagger wait, move from
 * z_begin to z_end, spin on the chosen axes and fade in. Once the last letter has finished and
 * delete_flag is set, it waits ending_delay, squashes and fades every letter, then clears
 * ApplicationModel.wait_for_screen_message and destroys the parent object.
 */
using UnityEngine;

public class Exclaim_Generator : MonoBehaviour {
	
	private GameObject[] exclaim_characters;
	private GameObject[] exclaim_characters_back;
	public float[] staggertimer;
	public string exclamation_string="Great!!";
	public float char_space=31.0f;
	private UnityEngine.UI.Text[] exclaim_characters_text;
	private RectTransform[] exclaim_characters_rect;
	private UnityEngine.UI.Text[] exclaim_characters_text_back;
	private RectTransform[] exclaim_characters_rect_back;
	public Color text_col;
	public Color text_back_col;
	public bool rotate_x;
	public bool rotate_y;
	public bool rotate_z;
	private float[] rotate_x_val;
	private float[] rotate_y_val;
	private float[] rotate_z_val;
	public float y_offset;
	private float wait=3.0f;
	private float[] text_alpha;
	private Vector3 start_pos;
	private Vector3 end_pos;
	public float z_begin;
	public float z_end;
	private float center_x;
	private float center_y;
	public float[] fraction;
	private bool start_flag;
	private Produce_Render render_cam;
	public float fraction_increase=0.5f;
	private float run_timer;
	private bool screen_grab_once;
	private GameObject exclaim_place;
	private int characters_in_string;
	public float text_alpha_speed=1f;
	private bool ending;
	private float scale_x=1f;
	private float scale_y=1f;
	public bool delete_flag;
	public float ending_delay=1f;
	public string fontname="WHIFFY";
	public int ourfontsize=47;
	public bool fade_in=true;
	public bool stagger=true;
	public float stagger_time=0.5f;
	public bool delay=true;
	public float delay_timer=0.1f;


	

	// Use this for initialization
	void Start () {
		render_cam=GameObject.Find("Main Camera").GetComponent<Produce_Render>();
		exclaim_place=gameObject.GetComponentInChildren<Canvas>().gameObject;
		exclaim_place.AddComponent<UnityEngine.UI.ReferenceResolution>();
		exclaim_place.GetComponent<Canvas>().worldCamera=Camera.main;
		exclaim_place.GetComponent<Canvas>().planeDistance=1f;
		
		characters_in_string=exclamation_string.Length;
		// With fade_in the colours start fully transparent; each letter's alpha is raised later in
		// Update.
		if(fade_in){
			text_col=new Color(text_col.r,text_col.g,text_col.b,0f);
			text_back_col=new Color(text_back_col.r,text_back_col.g,text_back_col.b,0f);
		}
		
		// Centres the row on x 0: for "Great!!" (7 letters) with char_space 31 this is -108.5 +
		// 15.5 = -93, so the letters sit at -93, -62, and so on up to 93.
		center_x=-1*(characters_in_string*char_space)/2+char_space/2;
		center_y=0f;
		
		exclaim_characters=new GameObject[characters_in_string];
		exclaim_characters_back=new GameObject[characters_in_string];
		exclaim_characters_text=new UnityEngine.UI.Text[characters_in_string];
		exclaim_characters_rect=new RectTransform[characters_in_string];
		exclaim_characters_text_back=new UnityEngine.UI.Text[characters_in_string];
		exclaim_characters_rect_back=new RectTransform[characters_in_string];
		staggertimer=new float[characters_in_string];
		fraction=new float[characters_in_string];
		text_alpha=new float[characters_in_string];
		rotate_x_val=new float[characters_in_string];
		rotate_y_val=new float[characters_in_string];
		rotate_z_val=new float[characters_in_string];
		for(int i=0;i<characters_in_string;i++){
			exclaim_characters_back[i]=new GameObject();
			exclaim_characters[i]=new GameObject();
			exclaim_characters_back[i].transform.parent=exclaim_place.transform;
			exclaim_characters[i].transform.parent=exclaim_place.transform;
			exclaim_characters_rect[i]=exclaim_characters[i].AddComponent<RectTransform>();
			exclaim_characters[i].AddComponent<CanvasRenderer>();
			exclaim_characters_rect_back[i]=exclaim_characters_back[i].AddComponent<RectTransform>();
			exclaim_characters_back[i].AddComponent<CanvasRenderer>();
			exclaim_characters_text[i]=exclaim_characters[i].AddComponent<UnityEngine.UI.Text>();
			exclaim_characters_text[i].fontStyle=FontStyle.Normal;
			exclaim_characters_text[i].fontSize=ourfontsize;
			exclaim_characters_text[i].font=Resources.Load<Font>("Fonts/"+fontname);
			exclaim_characters_text[i].color=text_col;
			// Each letter object holds one character, taken in order from exclamation_string.
			exclaim_characters_text[i].text=exclamation_string.Substring(i,1);
			exclaim_characters_text[i].alignment=TextAnchor.MiddleCenter;
			exclaim_characters_rect[i].localPosition=new Vector3(0f,0f,0f);
			exclaim_characters_rect[i].localScale=new Vector3(1f,1f,1f);
			exclaim_characters_rect[i].sizeDelta=new Vector2(250f,250f);
			
			
			exclaim_characters_text_back[i]=exclaim_characters_back[i].AddComponent<UnityEngine.UI.Text>();
			
			exclaim_characters_text_back[i].fontSize=ourfontsize;
			exclaim_characters_text_back[i].font=Resources.Load<Font>("Fonts/"+fontname);
			exclaim_characters_text_back[i].fontStyle=FontStyle.Normal;
			exclaim_characters_text_back[i].color=text_back_col;
			exclaim_characters_text_back[i].text=exclamation_string.Substring(i,1);
			exclaim_characters_text_back[i].alignment=TextAnchor.MiddleCenter;
			exclaim_characters_rect_back[i].localPosition=new Vector3(0f,0f,0);
			exclaim_characters_rect_back[i].localScale=new Vector3(1f,1f,1f);
			exclaim_characters_rect_back[i].sizeDelta=new Vector2(250f,250f);
			
			

			if(stagger){
				// Letter i starts i*stagger_time seconds after the start, so with 0.5 the seventh
				// letter of "Great!!" waits 3 seconds.
				staggertimer[i]=i*stagger_time;
			}else{
				staggertimer[i]=0f;
			}
			fraction[i]=0;
			text_alpha[i]=0f;
			rotate_x_val[i]=0f;
			rotate_y_val[i]=0f;
			rotate_z_val[i]=0f;
		}

	}


	// Update is called once per frame
	void Update () {
		if(delay){
			delay_timer-=Time.deltaTime;
			if(delay_timer<0){
				start_flag=true;
			}
		}else{
			start_flag=true;
		}
		// The stagger timers run down from the first frame, even while the start delay is still
		// pending.
		if(stagger){
			for(int i=0;i<characters_in_string;i++){
				staggertimer[i]-=Time.deltaTime;
			}
		}
		if(start_flag&&!ending){
			for (int i =0; i< characters_in_string; i++) {
				// fraction[i] drives position and spin for letter i; it grows by fraction_increase
				// per second, so the default 0.5 takes 2 seconds, and Lerp clamps any overshoot.
				float text_z=Mathf.Lerp(z_begin,z_end,fraction[i]);
				bool can_go=false;
				// When stagger is off every letter goes at once.
				if(stagger){
					if(staggertimer[i]<=0){
						can_go=true;
					}
				}else{
					can_go=true;
				}
				if(can_go){
					if(rotate_x){
						// The spin is read before fraction grows and ends at 360 degrees, which
						// looks the same as 0, so each letter makes one full turn.
						rotate_x_val[i]=Mathf.Lerp(0f,360f,fraction[i]);
					}
					if(rotate_y){
						rotate_y_val[i]=Mathf.Lerp(0f,360f,fraction[i]);
					}
					if(rotate_z){
						rotate_z_val[i]=Mathf.Lerp(0f,360f,fraction[i]);
					}
					if(fraction[i]<1f){
						fraction[i]+=fraction_increase*Time.deltaTime;
						
					}
					if(fade_in){
						if(text_alpha[i]<1f){
							text_alpha[i]=text_alpha[i]+text_alpha_speed*Time.deltaTime;
						}
						// text_col and text_back_col are reused as scratch values and end up with
						// the alpha of the last letter handled.
						text_col =new Color(text_col.r,text_col.g,text_col.b,text_alpha[i]);
						text_back_col =new Color(text_back_col.r,text_back_col.g,text_back_col.b,text_alpha[i]);
						exclaim_characters_text[i].color=text_col;
						exclaim_characters_text_back[i].color=text_back_col;
					}
				}
				exclaim_characters_rect[i].localEulerAngles=new Vector3(rotate_x_val[i],rotate_y_val[i],rotate_z_val[i]);
				exclaim_characters_rect_back[i].localEulerAngles=new Vector3(rotate_x_val[i],rotate_y_val[i],rotate_z_val[i]);
				exclaim_characters_rect[i].localPosition=new Vector3(center_x+i*char_space,center_y+y_offset,text_z);
				// The back copy sits 0.01 further along z, behind the front letter.
				exclaim_characters_rect_back[i].localPosition=new Vector3(center_x+i*char_space,center_y+y_offset,text_z+0.01f);
				
			}
		}
		// When staggered, the last letter starts last, so its fraction passing 1 means the whole
		// word has arrived.
		if(fraction[fraction.Length-1]>1f && !ending){
			if(delete_flag){
				ending=true;
			}
			
		}
		if(ending){
			if(ending_delay>0){
				ending_delay-=Time.deltaTime;
			}else{
			
				
				for(int i=0;i<characters_in_string;i++){
					exclaim_characters_rect[i].transform.localScale=new Vector3(scale_x,scale_y,1);
					exclaim_characters_rect_back[i].transform.localScale=new Vector3(scale_x,scale_y,1);
					if(text_alpha[i]>0f){
						
						text_alpha[i]=text_alpha[i]-text_alpha_speed*Time.deltaTime;
						
					}
					text_col =new Color(text_col.r,text_col.g,text_col.b,text_alpha[i]);
					text_back_col =new Color(text_back_col.r,text_back_col.g,text_back_col.b,text_alpha[i]);
					exclaim_characters_text[i].color=text_col;
					exclaim_characters_text_back[i].color=text_back_col;
				}
				// These steps are per frame, not per second: x widens by 2 and y shrinks by 0.02,
				// so y reaches zero after about 50 frames and the object is destroyed then.
				scale_x+=2f;
				scale_y-=0.02f;
				if(scale_y<=0f && delete_flag){
					// The shared flag is cleared just before the whole parent object is destroyed.
					ApplicationModel.wait_for_screen_message=false;
					Destroy(gameObject.transform.parent.gameObject);
				}
			}
		}


		
	}




}
