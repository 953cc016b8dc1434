using UnityEngine;

/// <summary>
/// A player that falls into the pit dies, unless the angel has disabled it.
/// </summary>
public class DeathPitBehaviour : MonoBehaviour {
	public bool isDisabled;

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == Tags.PLAYER && !isDisabled){
			col.GetComponent<DeathBehaviour>().isDead = true;
		}
	}
}
