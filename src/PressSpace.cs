using UnityEngine;

public class PressSpace : MonoBehaviour {

	
	// Update is called once per frame
	void Update() {
		
		
		// Space loads Scene1, replacing the current scene.
		if(Input.GetKeyDown("space")){
			Application.LoadLevel("Scene1");
		}
	}
}
