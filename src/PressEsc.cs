using UnityEngine;

public class PressEsc : MonoBehaviour {

	
	// Update is called once per frame
	void Update() {
		
		
		// Escape loads the PauseMenu scene, replacing the current scene.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("PauseMenu");
		}
	}
}
