/*
 * Reset_Game reloads the Shuffle scene by name, rebuilding it from its start.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour 
{
        public void Reset_Game()
		{
			Application.LoadLevel("Shuffle");
		}
	
}
