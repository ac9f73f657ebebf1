/*
 * Shows a sprite on this object's canvas as a pop-up backdrop that grows from zero to
 * background_scale and then wobbles with a bounce that shrinks each time. Start hides the canvas
 * and builds a child Image. Update waits out the optional delay, enables the canvas, advances the
 * stretch and then the bounce, and destroys the object once delete_flag is set and ending_delay
 * has run out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Exclaim_Back_Script : MonoBehaviour {
	private Canvas our_canvas;
	public Sprite background_image;
	public float ending_delay=1f;
	public bool delete_flag;
	public bool delay;
	public float delaytimer=1.0f;
	public float stretch_speed=0.01f;
	public bool stretch_x=true;
	public bool stretch_y=true;
	private float stretch_fraction;
	public float bounce_percent=0.1f;
	public bool bounce;
	public bool bounce_direction=true;
	public float bounceyx;
	public float bounceyy;
	public float bounce_fraction;
	private GameObject canvas_obj;
	private bool image_loaded;
	public float bounce_speed=10.0f;
	public float bounce_calm_speed=0.2f;
	public Vector2 background_scale;
	private Image load_background_image;
	private RectTransform rt;
	// Use this for initialization
	void Start () {
		our_canvas=gameObject.GetComponent<Canvas>();
		our_canvas.planeDistance=1.1f;
		our_canvas.enabled=false;
		our_canvas.worldCamera=Camera.main;

		canvas_obj=new GameObject();
		canvas_obj.transform.parent=transform.gameObject.transform;
		rt=canvas_obj.AddComponent<RectTransform>();

		canvas_obj.AddComponent<CanvasRenderer>();

		load_background_image=canvas_obj.AddComponent<Image>();
		rt.localPosition=new Vector3(0,0,0);

	}
	// Update is called once per frame
	void Update () {
		if(delete_flag){
			if(ending_delay>0){
				ending_delay-=Time.deltaTime;
			}else{
				Destroy(gameObject);
			}

		}
		// With no delay, or once delaytimer reaches zero, the animation branch runs every frame
		// from then on.
		if(delay&&delaytimer>0){
			delaytimer-=Time.deltaTime;
		}else{


			our_canvas.enabled=true;
			float size_x=background_scale.x;
			float size_y=background_scale.y;
			if(stretch_x||stretch_y){
				if(stretch_fraction<1f){
					// stretch_speed is the fraction gained per second, so the default 0.01 takes
					// about 100 seconds to reach full size; Mathf.Lerp clamps, so going past 1
					// does no harm. An axis with stretching off stays at its full background_scale
					// size.
					stretch_fraction+=stretch_speed*Time.deltaTime;
				}
				if(stretch_x){
					size_x=Mathf.Lerp(0f,background_scale.x,stretch_fraction);
				}
				if(stretch_y){
					size_y=Mathf.Lerp(0f,background_scale.y,stretch_fraction);
				}

				// The bounce offsets are applied here, before this frame's bounce update, so the
				// scale lags the bounce by one frame.
				rt.localScale=new Vector3(size_x+bounceyx,size_y+bounceyy,1f);
				if(stretch_fraction>=1f){
					if(bounce){
						if(bounce_direction){
							bounce_fraction+=bounce_speed*Time.deltaTime;
							if(stretch_x){
								bounceyx=Mathf.Lerp(0f,background_scale.x*bounce_percent,bounce_fraction);
							}
							if(stretch_y){
								bounceyy=Mathf.Lerp(0f,background_scale.y*bounce_percent,bounce_fraction);
							}
							// Each reversal lowers the bounce size by bounce_calm_speed until it
							// reaches zero: 0.5 with a calm speed of 0.2 goes to 0.3, then 0.1,
							// then 0.
							if(bounce_fraction>=1f){
								bounce_direction=!bounce_direction;
								bounce_fraction=1f;
								if(bounce_percent>bounce_calm_speed){
									bounce_percent=bounce_percent-bounce_calm_speed;
								}else{
									bounce_percent=0f;
								}
							}
							
						}else{
							bounce_fraction-=bounce_speed*Time.deltaTime;
							if(stretch_x){
								bounceyx=Mathf.Lerp(0f,background_scale.x*bounce_percent,bounce_fraction);
							}
							if(stretch_y){
								bounceyy=Mathf.Lerp(0f,background_scale.y*bounce_percent,bounce_fraction);
							}
							if(bounce_fraction<=0f){
								bounce_direction=!bounce_direction;
								bounce_fraction=0f;
								if(bounce_percent>bounce_calm_speed){
									bounce_percent=bounce_percent-bounce_calm_speed;
								}else{
									bounce_percent=0f;
								}

							}
						}
					}
				}
				
			}
			if(!image_loaded){
				
				load_background_image.sprite=background_image;
				
			}
		}
	}



}
