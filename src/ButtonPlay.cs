/*
 * Loads a scene by build index or by name, for use from UI buttons.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour {

	public void PlayButton(int index)  {
		
		Application.LoadLevel(index);
		
	}
	public void PlayButton(string levelname)  {
		
		Application.LoadLevel(levelname);
		
	}
}
