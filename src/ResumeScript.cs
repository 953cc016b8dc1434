using UnityEngine;
public class ResumeScript : MonoBehaviour
{
	
	public GameObject menu;
	
	/// <summary>
	/// Counterpart of PauseScript: timeScale 1 restarts physics and deltaTime-based timers.
	/// </summary>
	public void ResumeButton()
	{
		Time.timeScale = 1f;       //resumes previous time scale from paused time
		menu.SetActive (false);    // "resumes" game by diabling pause show
		print ("ahah");
	}
}
