using UnityEngine;

/// <summary>
/// On the victim: it dies when its trigger meets the lamp's kill collider. Godscript reads and
/// resets isDead.
/// </summary>
public class DeathBehaviour : MonoBehaviour {
	public bool isDead;

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == Tags.LAMP){
			isDead = true;
		}
	}
}
