using UnityEngine;

public class TriggerBehaviour : MonoBehaviour {
	public Transform god;
	private Godscript godscript;

	// Use this for initialization
	void Start () {
		godscript = god.GetComponent <Godscript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D player){
		if (player.tag == Tags.PLAYER && godscript.canDie) {
			transform.parent.GetComponent<Rigidbody2D>().gravityScale = 5f;
		}
	}
}
