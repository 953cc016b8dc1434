using UnityEngine;

/// <summary>
/// On the angel. While AngelTriggerControl lets it (canDisable), the E key disables the trap: its
/// LampBehaviour, or its DeathPitBehaviour when it has no lamp.
/// </summary>
public class DisableTrapControl : MonoBehaviour {
	public bool canDisable;
	public Transform trap;

	void Update () {
		if(canDisable && Input.GetKeyDown(KeyCode.E)){
			LampBehaviour lamp = trap.GetComponent<LampBehaviour>();
			if(lamp != null){
				lamp.isDisabled = true;
			}else{
				trap.GetComponent<DeathPitBehaviour>().isDisabled = true;
			}
		}
	}
}
