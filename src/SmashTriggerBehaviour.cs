/*
 * Swaps a lamp's sprite and physics when an object named LampCollider enters or leaves this
 * trigger. On entry, sprite A is shown and the lamp's sound plays, while sprite B freezes the lamp
 * and turns off its three colliders; if both are set, B is the one that stays visible. On exit,
 * unless the lamp reports itself disabled, the lamp gets its default sprite back (when A is set),
 * regains physics and turns the colliders back on.
 */
using UnityEngine;

public class SmashTriggerBehaviour : MonoBehaviour {
	public Transform lamp;

	private Sprite defaultSprite;
    public Sprite A;
    public Sprite B;

	LampBehaviour lampControl;

    public Transform killCollider;
    public Transform fallCollider;
    public Transform lampCollider;

	// Use this for initialization
	void Awake () {
		lampControl = lamp.GetComponent<LampBehaviour>();
	}

	void Start() {
		defaultSprite = lamp.GetComponent<SpriteRenderer>().sprite;
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "LampCollider") {
			if (A != null) {
				lamp.GetComponent<SpriteRenderer>().sprite = A;
				lamp.GetComponent<AudioSource>().Play ();
			}
			if (B != null) {
				lamp.GetComponent<SpriteRenderer>().sprite = B;
				lamp.GetComponent<Rigidbody2D>().isKinematic = true;

                killCollider.gameObject.SetActive(false);
                fallCollider.gameObject.SetActive(false);
                lampCollider.gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerExit2D (Collider2D col) {
		if (!lampControl.isDisabled && col.gameObject.name == "LampCollider") {
			if (A != null) {
				lamp.GetComponent<SpriteRenderer>().sprite = defaultSprite;
			}
			lamp.GetComponent<Rigidbody2D>().isKinematic = false;

            killCollider.gameObject.SetActive(true);
            fallCollider.gameObject.SetActive(true);
            lampCollider.gameObject.SetActive(true);
		}
	}
}
