using UnityEngine;

/// <summary>
/// Shows or hides the Canvas on this object.
/// </summary>
public class Options_Menu : MonoBehaviour
{
    private Canvas options_canvas;

    // Use this for initialization
    void Start()
    {
        options_canvas = this.gameObject.GetComponent<Canvas>();

    }//end of start


    // Update is called once per frame
    void Update()
    {

    }//end of update

    public void Show_Options()
    {
        options_canvas.enabled = true;
    }

    public void Hide_Options()
    {
        options_canvas.enabled = false;
    }

}//end of options menu controls script
