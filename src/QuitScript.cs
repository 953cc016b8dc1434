using UnityEngine;

public class QuitScript : MonoBehaviour
{
	/// <summary>
	/// Application.Quit is ignored inside the Unity editor; only built players close.
	/// </summary>
	public void TurnOff()
	{
		//quits the application runtime
		Application.Quit();
	}
}
