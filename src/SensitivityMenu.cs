/*
 * Edits four sensitivity values (shuffle, angle, cross and dutch) with sliders. Start finds the
 * sliders and their value labels by name and copies the current values out of ApplicationModel
 * into them. Only then does it clear startup. Sensitivity_Change copies each slider back into
 * ApplicationModel and saves all four to PlayerPrefs. Each reset method sets one value to 10 and
 * saves just that key.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sensitivity_Menu.
/// </summary>
public class SensitivityMenu : MonoBehaviour 
{
	public Slider shuffle;
	public Slider angle;
	public Slider cross;
	public Slider dutch;
	
	
	
	
	//values attached to sliders
	private Text shufflevalue;
	private Text crossvalue;
	private Text anglevalue;
	private Text dutchvalue;
	
	
	//variables for changing
	private float shuffle_sensitivity=1f;
	private float angle_sensitivity=1f;
	private float cross_sensitivity=1f;
	private float dutch_sensitivity=1f;
	
	//prevents loading issues
	private bool startup=true;
	
	void Start() 
	{
		//get the sliders references
		shuffle=GameObject.Find("ShuffleSlider").GetComponent<Slider>();
		// Start replaces whatever the public slider fields held with these scene objects found by
		// name.
		angle=GameObject.Find("AngleSlider").GetComponent<Slider>();
		cross=GameObject.Find("CrossSlider").GetComponent<Slider>();
		dutch=GameObject.Find("DutchSlider").GetComponent<Slider>();
		
		//get the amount text references
		shufflevalue=GameObject.Find("ShuffleValue").GetComponent<Text>();
		anglevalue=GameObject.Find("AngleValue").GetComponent<Text>();
		crossvalue=GameObject.Find("CrossValue").GetComponent<Text>();
		dutchvalue=GameObject.Find("DutchValue").GetComponent<Text>();
		
		//reads the players current sensitivity to adjust the sliders
		shuffle_sensitivity=ApplicationModel.shuffle_sensitivity;
		
		angle_sensitivity=ApplicationModel.angle_sensitivity;
		cross_sensitivity=ApplicationModel.cross_sensitivity;
		dutch_sensitivity=ApplicationModel.dutch_sensitivity;
		

		
		//attach sliders
		shuffle.value=shuffle_sensitivity;
		angle.value=angle_sensitivity;
		cross.value=cross_sensitivity;
		dutch.value=dutch_sensitivity;
		
		// F2 always shows two decimals, so 1.5 becomes "1.50" and 10 becomes "10.00".
		shufflevalue.text=shuffle.value.ToString("F2");
		crossvalue.text=cross.value.ToString("F2");
		anglevalue.text=angle.value.ToString("F2");
		dutchvalue.text=dutch.value.ToString("F2");
		
		// Cleared last, so Sensitivity_Change does nothing while the sliders above are still being
		// filled and cannot save their half-set values.
		startup=false;
		
	}//fn
	
	/// <summary>
	/// Reads the slider values, shows them and saves them as the current sensitivities.
	/// </summary>
	public void Sensitivity_Change()
	{
		if (startup==false)
		{
			
		
				// Each slider is checked on its own. For a missing one, the field keeps the value
				// read in Start, and that value is still saved below.
				if (shuffle!=null)
				{
					shuffle_sensitivity=shuffle.value;
					
					
					shufflevalue.text=shuffle.value.ToString("F2");
					
					ApplicationModel.shuffle_sensitivity=shuffle_sensitivity;
				}
			
			if (angle!=null)
				{
					angle_sensitivity=angle.value;
					
					
					anglevalue.text=angle.value.ToString("F2");
					
					ApplicationModel.angle_sensitivity=angle_sensitivity;
				}
			
			if (cross!=null)
				{
					cross_sensitivity=cross.value;
					
					
					crossvalue.text=cross.value.ToString("F2");
					
					ApplicationModel.cross_sensitivity=cross_sensitivity;
				}
			
			if (dutch!=null)
				{
					dutch_sensitivity=dutch.value;
					
					
					dutchvalue.text=dutch.value.ToString("F2");
					
					ApplicationModel.dutch_sensitivity=dutch_sensitivity;
				}
			
						
			// All four keys are written on every change, not just the one whose slider moved, and
			// then Save writes them to disk.
			PlayerPrefs.SetFloat("Shuffle_Sense",shuffle_sensitivity);
			PlayerPrefs.SetFloat("Angle_Sense",angle_sensitivity);
			PlayerPrefs.SetFloat("Cross_Sense",cross_sensitivity);
			PlayerPrefs.SetFloat("Dutch_Sense",dutch_sensitivity);
			
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Closes the menu
	/// </summary>
	public void Close_Menu()
	{
		// Removes the whole menu object along with this component; values already saved stay
		// saved.
		Destroy(gameObject);
	}
	
	//resets the sensitiviy back to default (10)
	public void ShuffleReset()
	{
		shuffle_sensitivity=10;
		// The slider clamps to its own range, so if 10 lies outside it the label shows the clamped
		// value while ApplicationModel and PlayerPrefs get 10.
		shuffle.value=shuffle_sensitivity;
		
		ApplicationModel.shuffle_sensitivity=shuffle_sensitivity;
		
		PlayerPrefs.SetFloat("Shuffle_Sense",shuffle_sensitivity);
		PlayerPrefs.Save();
		
		shufflevalue.text=shuffle.value.ToString("F2");
		
	}
	
	
	//resets the sensitiviy back to default (10)
	public void AngleReset()
	{
		// Same steps as ShuffleReset, with the label set before ApplicationModel; only the
		// Angle_Sense key is saved.
		angle_sensitivity=10;
		
		angle.value=angle_sensitivity;
		
		anglevalue.text=angle.value.ToString("F2");
		
		ApplicationModel.angle_sensitivity=angle_sensitivity;
		
		PlayerPrefs.SetFloat("Angle_Sense",angle_sensitivity);
		PlayerPrefs.Save();
	}
	
	//resets the sensitiviy back to default (10)
	public void CrossReset()
	{
		// Only the Cross_Sense key is saved here.
		cross_sensitivity=10;
		
		cross.value=cross_sensitivity;
		
		crossvalue.text=cross.value.ToString("F2");
		
		ApplicationModel.cross_sensitivity=cross_sensitivity;
		
		PlayerPrefs.SetFloat("Cross_Sense",cross_sensitivity);
		PlayerPrefs.Save();
	}
	
	//resets the sensitiviy back to default (10)
	public void DutchReset()
	{
		// Only the Dutch_Sense key is saved here.
		dutch_sensitivity=10;
		
		dutch.value=dutch_sensitivity;
		
		dutchvalue.text=dutch.value.ToString("F2");
		
		ApplicationModel.dutch_sensitivity=dutch_sensitivity;
		
		PlayerPrefs.SetFloat("Dutch_Sense",dutch_sensitivity);
		PlayerPrefs.Save();
	}
	
}
