/*
 * Spins the object's RectTransform about its z axis by one degree each frame.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Rotates an image UI element
/// </summary>
public class Rotate_Image : MonoBehaviour
{
    private RectTransform rotating_arrow;
    private float angle;
    
    void Start()
    {
        rotating_arrow=gameObject.GetComponent<RectTransform>();
       
       angle=0;
    }//fn
    
	void Update()
    {
            rotating_arrow.transform.localEulerAngles=new Vector3(0,0,angle);
            
            // The step is per frame, not per second, so the spin speed follows the frame rate;
            // after 359 the angle wraps to 0.
            angle=angle+1;
            
            if (angle>359)
            {
                angle=0;
            }
        
    }
}
