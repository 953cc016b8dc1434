using UnityEngine;

public class PauseScript : MonoBehaviour
{
	public GameObject menu;
	private bool isShowing;

	/// <summary>
	/// Esc only pauses; ResumeScript hides the menu and restores timeScale to 1.
	/// </summary>
	void Update()
	{
		//check for the esc button being presssed
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isShowing = true;           //setting the pause screen to true
			menu.SetActive (isShowing); //displays enabled pause screen
			Time.timeScale = 0f;        //keeps the "clock" at 0 therfore taking away control
		}
	}
}
