/*
 * Breaks the current screen image into falling pieces. It takes the main camera's Produce_Render
 * texture, cuts it into a 40 by 40 grid of sprites and gives each tile a light, damped rigidbody
 * with a random push and spin, plus a Timed_Eraser set to 7. It then destroys its own GameObject.
 */
using UnityEngine;

public class Confetti : MonoBehaviour {

	Produce_Render render_cam;
	
	public int confetti_pieces = 100;

	public bool make_confetti = false;
	
	public Vector3 start;
	
	public float range;
	
	public float power;
	
	int block_segments = 40;
	
	public Texture2D tex;
	
	public Sprite[] blocks;
	
	private bool grab_screen;

	// Use this for initialization
	void Start () {
		
		render_cam = GameObject.Find("Main Camera").GetComponent<Produce_Render>();
		
		blocks = new Sprite[block_segments*block_segments];
		
		render_cam.texture_ready = false;
		
		Texture2D screen = render_cam.tex;
		
		// Integer division: a 1920-wide texture gives 48-pixel tiles, and remainder pixels at the
		// right or top are left out.
		int pixel_width = screen.width / (block_segments);
		int pixel_height = screen.height / (block_segments);
		
		int count_sprite = 0;
		
		for(int count=0; count < block_segments; count++) {
			for(int count2=0; count2 < block_segments; count2++) {

				blocks[count_sprite] = Sprite.Create(screen, new Rect(count*pixel_width,count2*pixel_height, pixel_width, pixel_height), new Vector2(0.5f,0.5f), 5.0f);
			
				GameObject newblock = new GameObject();
				Timed_Eraser e = newblock.AddComponent<Timed_Eraser>();
				e.timer = 7;
			
				Rigidbody r = newblock.AddComponent<Rigidbody>();
				r.mass = 0.1f;
				r.drag = 10;
				// Overwrites power for every tile, so the inspector value has no effect. Forces
				// reach up to 5 sideways, 0.5 up and between -5 and -15 on z.
				power = 5.0f;
				r.angularDrag = 0.5f;
				r.AddForce(new Vector3( Random.Range(-power, power), power/10, Random.Range(-power, -power*3) ) );

				r.AddTorque( new Vector3( Random.Range(0, 1000),Random.Range(0, 1000), 0.0f) );
			
       			SpriteRenderer s = newblock.AddComponent<SpriteRenderer>();
       			s.sprite = blocks[count_sprite];
      	   	
      	   		// This is certainly not how to arrange this \/  but it works
				newblock.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(count * (pixel_width), count2 * (pixel_height), 1));
		
       	   		newblock.transform.localScale = new Vector3(0.01f, 0.01f, 0.001f);
			
				count_sprite++;
			}
		}
	
		Destroy(this.gameObject);
	}
}
