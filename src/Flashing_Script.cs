/*
 * Blinks this object's canvas: visible for on_time seconds, then hidden for off_time seconds,
 * repeating.
 */
using UnityEngine;

public class Flashing_Script : MonoBehaviour {
	private Canvas my_canvas;
	private float timer;
	public float on_time=1f;
	public float off_time=0.5f;
	private bool appear;
	// Use this for initialization
	void Start () {
		my_canvas=gameObject.GetComponent<Canvas>();
		timer=on_time;
		appear=true;
	
	}
	
	// Update is called once per frame
	void Update () {
		timer-=Time.deltaTime;
		// With the defaults, the canvas shows for 1 second and hides for 0.5.
		if(timer<0){
			appear=!appear;
			if(appear){
				my_canvas.enabled=true;
				timer=on_time;
			}else{
				my_canvas.enabled=false;
				timer=off_time;
			}
		}
	
	}
}
