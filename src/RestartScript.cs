using UnityEngine;

public class RestartScript : MonoBehaviour
{
	/// <summary>
	/// Reloads the active scene by build index, so all runtime state in it is lost.
	/// </summary>
	public void Restart()
	{
		//reloads the currently loaded level aka rertarts the currently loaded level (does not increase the level count)
		Application.LoadLevel(Application.loadedLevel);
	}

}
