/*
 * Shrinks the object to nothing, then clears ApplicationModel.wait_for_screen_message and destroys
 * it.
 */
using UnityEngine;

public class Shrinker : MonoBehaviour 
{
	private float fraction=0;
	private float scale=1;
	private float speed=1;	

	void Start() 
	{
		// Only x is read, so all three axes shrink from that one value.
		scale=this.transform.localScale.x;
	
	}//fn
	
	void Update() 
	{
		// With speed 1, this takes about one second.
		fraction=fraction + speed*Time.deltaTime;
		
		if (fraction<1)
		{
			this.transform.localScale=new Vector3(Mathf.Lerp(scale, 0, fraction), Mathf.Lerp(scale, 0, fraction), Mathf.Lerp(scale, 0, fraction));
			
		}
		else
		{
			
			ApplicationModel.wait_for_screen_message=false;
			
			Destroy(gameObject);
		}
		
	}
}
