using UnityEngine;

public class AngelTriggerControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// canDisable is true only while an Angel-tagged object stays inside this trigger; that object
	/// must carry DisableTrapControl.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Angel"){
			col.gameObject.transform.GetComponent<DisableTrapControl>().canDisable =true;
		}
	}
	
	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "Angel"){
			col.gameObject.transform.GetComponent<DisableTrapControl>().canDisable = false;
		}
	}
}
