using UnityEngine;

/// <summary>
/// Destroys its object once timer seconds have passed. With make_confetti set, running out first
/// grabs the screen through the Main Camera's Produce_Render and bursts the grab into confetti.
/// </summary>
public class Timed_Eraser : MonoBehaviour {

	// Seconds left; the default matches the span a shot comment stays on screen.
	public float timer = 3.0f;
	public bool make_confetti = false;

	private Produce_Render render_cam;

	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;

		if (timer < 0) {
			if (!make_confetti) {
				Destroy(this.gameObject);
			} else if (render_cam == null) {
				// The grab happens in the camera's OnPostRender, so the confetti waits for it.
				render_cam = GameObject.Find("Main Camera").GetComponent<Produce_Render>();
				render_cam.grab_screen = true;
			} else if (render_cam.texture_ready) {
				GameObject confetti = new GameObject();
				confetti.name = "Confetti";
				confetti.AddComponent<Confetti>();
				Destroy(this.gameObject);
			}
		}
	}
}
