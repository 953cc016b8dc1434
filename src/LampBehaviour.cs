using UnityEngine;

/// <summary>
/// On the lamp trap; DisableTrapControl sets isDisabled, Godscript and SmashTriggerBehaviour read it.
/// </summary>
public class LampBehaviour : MonoBehaviour {
	public bool isDisabled;
}
