using UnityEngine;

public class AngelNewTriggerControl : MonoBehaviour {
	public Transform tutorial;
	private SpriteRenderer rend;
	private bool flag;
	private int blinkCount;
	private float timer;
	private float timer1;
	
	void Awake(){
		rend =tutorial.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(flag){
			Blink();
		}
	}
	/// <summary>
	/// Blinking starts once an Angel-tagged object enters, and continues until this object is
	/// destroyed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Angel"){
			flag = true;
		}
	}
	/// <summary>
	/// Each cycle shows the hint for about 0.6 s, then hides it for about 0.6 s; after four cycles
	/// (blinkCount 0 to 3) this trigger object destroys itself.
	/// </summary>
	void Blink(){
		if(blinkCount<=3){
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,255);
			timer+= Time.deltaTime;
			if(timer>0.6f){
				rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,0);
				timer1+=Time.deltaTime;
				if(timer1>0.6f){
				timer1 =0;
				timer =0;
				blinkCount++;
			
				}
			}
		}else{
			Destroy(transform.gameObject);
		}
	}
}
