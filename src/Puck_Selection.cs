/*
 * Builds a column of puck skin buttons and stores the one the player clicks. Start loads a texture
 * for each of the 35 titles, turns it into a sprite, and places a button with that image and a
 * text label under the PuckSelection panel. It then tints red the button whose title matches the
 * stored skin. Clicking calls Puck_Clicked with the button's index, which moves the red tint and
 * writes the title into ApplicationModel, and into PlayerPrefs when the key already exists.
 * select_opp decides whether the player's or the opponent's skin fields are read and written.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the puck skin selection list and stores the chosen skin for the player or the opponent
/// </summary>
public class Puck_Selection : MonoBehaviour 
{
	private Main_Menu_Controls main_menu;
	/// <summary>
	/// Must be set before Start runs, because it decides both which stored skin starts highlighted
	/// and which one a click replaces.
	/// </summary>
	public bool select_opp;
	public Texture2D[] puck_skins;
	public Sprite[] puck_skins_sprites;
	/// <summary>
	/// Each title is both a texture file name under Boards/Tops/Designs and the string saved as the
	/// skin, so renaming one changes both.
	/// </summary>
	private string[] titles;
	private Button[] puck_buttons;
	private GameObject panel;
	/// <summary>
	/// Index of the red-tinted button. -1 means none, and both methods check for it before indexing
	/// puck_buttons.
	/// </summary>
	private int previous_choice=-1;
	
	
	void Start()
	{
		main_menu=GameObject.Find("MainMenuControls").GetComponent<Main_Menu_Controls>();
		
		panel=GameObject.Find("PuckSelection");
		
		titles=new string[35];
		titles[0]="UnionJack";
		titles[1]="usa";
		titles[2]="Netherlands";
		titles[3]="Argentina";
		titles[4]="belgium";
		titles[5]="Brazil";
		titles[6]="Canada";
		titles[7]="China";
		titles[8]="Denmark";
		titles[9]="England";
		titles[10]="france";
		titles[11]="Germany";
		titles[12]="Greece";
		titles[13]="Iceland";
		titles[14]="India";
		titles[15]="Ireland";
		titles[16]="Italy";
		titles[17]="Japan";
		titles[18]="Malta";
		titles[19]="Nigeria";
		titles[20]="Norway";
		titles[21]="Portugal";
		titles[22]="Russian";
		titles[23]="Scotland";
		titles[24]="Spain";
		titles[25]="Wales";
		titles[26]="King";
		titles[27]="MonkeyWhite";
		titles[28]="MonkeyBlack";

		titles[29]="Red";
		titles[30]="Yellow";
		titles[31]="Orange";
		titles[32]="Green";
		titles[33]="Blue";
		titles[34]="Purple";
		
		puck_skins=new Texture2D[titles.Length];
		
		puck_skins_sprites=new Sprite[titles.Length];
		
		puck_buttons=new Button[titles.Length];
		
		float inc=400;
		
		// Top of the column is 7200. With the step of 400, button i sits at 7200 - 400*i, so the
		// last one (i = 34) lands at -6400.
		float starty=2700+4500;
		
		for (int i=0;i<titles.Length;i++)
		{
			puck_skins[i]=Resources.Load<Texture2D>("Boards/Tops/Designs/"+titles[i]);
			
			
			// Needs a texture for every title. The rect covers the whole image, the pivot is its
			// centre, and 50 pixels make one unit.
			puck_skins_sprites[i]=Sprite.Create(puck_skins[i], new Rect(0,0,puck_skins[i].width,puck_skins[i].height), new Vector2(0.5f,0.5f),50);
			

				GameObject puck=new GameObject();
				puck.transform.parent=panel.transform;

				puck_buttons[i] =puck.AddComponent<Button>();
				// Copies the loop counter because a C# for loop shares one variable across
				// iterations; a lambda capturing i would see its final value, 35, on every click.
				int index=i;
		        puck_buttons[i].onClick.AddListener(()=> Puck_Clicked(index));
				
				Image image = puck.AddComponent<Image>();
		        image.sprite = puck_skins_sprites[i];
		        puck_buttons[i].targetGraphic = image;
				
			puck.transform.localPosition=new Vector3(345,starty-i*inc,0);
			puck.transform.localScale=new Vector3(2,2,2);
			
			GameObject text_object= new GameObject();
			RectTransform rect=text_object.AddComponent<RectTransform>();
				
				text_object.transform.parent=panel.transform;
			
			// The label sits 150 units below its button.
			rect.transform.localPosition=new Vector3(345,starty-i*inc-150,0);

			rect.sizeDelta = new Vector2( 550f, 100f );
			rect.transform.localScale=Vector3.one;
			
			
			Text text=text_object.AddComponent<Text>();
			text.text=titles[i];
			text.color=Color.black;
			
			text.alignment=TextAnchor.MiddleCenter;
			
			text.font=Resources.Load<Font>("Fonts/carbonblack");
			text.fontSize=53;
			
			
			
			if (select_opp==false)
			{
				
					// If no title matches, previous_choice stays -1 and no button starts
					// highlighted.
					if (titles[i]==ApplicationModel.puck_skin)
					{
						previous_choice=i;
					}
			}
				else
			{
				if (titles[i]==ApplicationModel.puck_skin_opp)
				{
					previous_choice=i;
				}
			}
			
		}
		
		if (previous_choice!=-1)
		{
			ColorBlock cb = puck_buttons[previous_choice].colors;
			cb.colorMultiplier=1;
			cb.normalColor = Color.red;
			
			
			puck_buttons[previous_choice].colors=cb;
		}
		
		Button exit_game=GameObject.Find("Puck_Selection_Quit").GetComponent<Button>();
		
		exit_game.onClick.AddListener(()=> main_menu.Close_Puck_Select());
			
	}
	
	/// <summary>
	/// Highlights the clicked puck and stores it as the selected skin.
	/// </summary>
	/// <param name="puck">puck.</param>
	public void Puck_Clicked(int puck)
	{
		//turn on old
		if (previous_choice!=-1)
		{
			
			ColorBlock cb = puck_buttons[previous_choice].colors;
			// The old button goes back to white with a multiplier of 5, the unselected look, while
			// the chosen one gets red at 1.
			cb.colorMultiplier=5;
			cb.normalColor = Color.white;
			
			
			puck_buttons[previous_choice].colors=cb;
			
		}
		
		
		// Set only after the old button is reset, since both steps index puck_buttons through this
		// field.
		previous_choice=puck;
		ColorBlock cbc = puck_buttons[previous_choice].colors;
		cbc.colorMultiplier=1;
		cbc.normalColor = Color.red;
		
		
		puck_buttons[previous_choice].colors=cbc;
	
		
		if (select_opp==false)
		{
			ApplicationModel.puck_skin=titles[puck];
			
			//update prefs
			if (PlayerPrefs.HasKey("PlayerSkin")==true)
			{
				// Only overwrites a key that already exists; otherwise the choice lives in
				// ApplicationModel alone.
				PlayerPrefs.SetString("PlayerSkin", titles[puck]);
			}
			
			
			
		}
		else
		{
			ApplicationModel.puck_skin_opp=titles[puck];
			
			//update prefs
			if (PlayerPrefs.HasKey("PlayerSkinOpp")==true)
			{
				PlayerPrefs.SetString("PlayerSkinOpp", titles[puck]);
			}
			
		}
	}


}
