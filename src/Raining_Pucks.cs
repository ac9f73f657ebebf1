using UnityEngine;

/// <summary>
/// Menu backdrop that drops spinning pucks wearing the current player and opponent skins.
/// </summary>
public class Raining_Pucks : MonoBehaviour 
{
	private GameObject puck;
	
	//player skins
	private GameObject loaded_top;
	private MeshRenderer top_renderer;
	
	//for multiplayer opp skin
	private GameObject loaded_top_opp;
	private MeshRenderer top_renderer_opp;		
	
	private Material top_material;
	
	private string current_skin;
	private string current_skin_opp;
	
	private Transform main_camera;
	private Transform backdrop;
	
	/// <summary>
	/// The opponent top is loaded from Update, once the model's skin differs from the null starting
	/// value.
	/// </summary>
	void Start()
	{
		// These two tops act as templates. Their material is retextured when a skin changes and
		// cloned onto each spawned puck.
		loaded_top=(GameObject)Instantiate(Resources.Load("Boards/Tops/Top"));
		
		top_renderer=loaded_top.GetComponentInChildren<MeshRenderer>();
		
		
		loaded_top_opp=(GameObject)Instantiate(Resources.Load("Boards/Tops/Top"));
		
		top_renderer_opp=loaded_top_opp.GetComponentInChildren<MeshRenderer>();
		
		main_camera=GameObject.Find("Main Camera").transform;
		backdrop=GameObject.Find("greybackdrop").transform;
		
		// The backdrop is placed 10 units along world z from the camera.
		backdrop.transform.position=main_camera.position+new Vector3(0, 0,10);
		
		//load the player 1 skin
		Load_Top();
		
	}
	
	
	void Update()
	{
		//only update skins on change of settings
		if (current_skin!=ApplicationModel.puck_skin)
		{
			Load_Top();
		}
		
		if (current_skin_opp!=ApplicationModel.puck_skin_opp)
		{
			Load_Top_Opp();
		}
		
		// The int Range excludes 40, so this is a 1 in 40 chance per frame, about 1.5 pucks a
		// second at 60 fps.
		if (Random.Range(0,40)==1)
		{
			
			//3 in 4 chance of a red puck
			if (Random.Range(0,4)!=1)
			{
				puck=(GameObject)Instantiate(Resources.Load("RedModel"));
				if (current_skin!="red")
				{
				 Load_Skin(puck);
				}
			}
			else
			{
				puck=(GameObject)Instantiate(Resources.Load("BlueModel"));
				
				if (current_skin_opp!="blue")
				{
					Load_Skin_Opp(puck);
				}
			}
			
			//positioned at top of main camera
			Vector3 pos_space=new Vector3(UnityEngine.Random.Range(-0.9f, 0.7f), 1.0f, UnityEngine.Random.Range(0.45f,3f));
			
			puck.transform.parent=gameObject.transform;
			// The offset is in world space, so it follows the camera's position but not its
			// rotation.
			puck.transform.position=main_camera.position+pos_space;
			
			//auto destruct of pucks
			puck.AddComponent<Destruction_Timer>();
			puck.GetComponent<Destruction_Timer>().set_time=4f;
			
			//random spin
			puck.GetComponent<Rigidbody>().AddTorque(new Vector3(UnityEngine.Random.Range(-900, 900),UnityEngine.Random.Range(-900, 900),UnityEngine.Random.Range(-900, 900)));
		}
		
	}
	
	///<summary>
	/// Replaces the puck's top with a copy of the loaded player top
	/// </summary>
	private void Load_Skin(GameObject puck)
	{
		// Every puck prefab must have a child named Top1, or .gameObject throws.
		GameObject dud_top=puck.transform.Find("Top1").gameObject;
		Destroy(dud_top);
		
		// The clone carries the template's material, so it shows whichever skin was loaded last.
		GameObject clone_top=(GameObject)Instantiate(loaded_top.gameObject);
		clone_top.transform.parent=puck.transform;
	}
	
	///<summary>
	/// loads the texture into the prefab
	/// </summary>
	private void Load_Top()
	{
		// This is recorded before loading, so Update stops retrying even if the texture is
		// missing.
		current_skin=ApplicationModel.puck_skin;
		
		
		//load in skin image
		Texture2D skin=Resources.Load<Texture2D>("Boards/Tops/Designs/"+current_skin);
		
		//apply to skin to puck
		top_renderer.material.SetTexture("_MainTex", skin);
	}
	
	
	
	
	
	///<summary>
	/// Replaces the puck's top with a copy of the loaded opponent top
	/// </summary>
	private void Load_Skin_Opp(GameObject puck)
	{
		GameObject dud_top=puck.transform.Find("Top1").gameObject;
		Destroy(dud_top);
		
		GameObject clone_top=(GameObject)Instantiate(loaded_top_opp.gameObject);
		clone_top.transform.parent=puck.transform;
	}
	
	///<summary>
	/// loads the texture into the prefab
	/// </summary>
	private void Load_Top_Opp()
	{
		current_skin_opp=ApplicationModel.puck_skin_opp;
		
		
		//load in skin image
		Texture2D skin=Resources.Load<Texture2D>("Boards/Tops/Designs/"+current_skin_opp);
		
		//apply to skin to puck
		top_renderer_opp.material.SetTexture("_MainTex", skin);
	}
	
}
