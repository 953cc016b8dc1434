/*
 * When an object tagged Angel enters this trigger, the tutorial sprite starts blinking by
 * switching its alpha between shown and hidden each frame in Update. Once the blinks are done,
 * this trigger's own object is destroyed.
 */
using UnityEngine;

public class AngelNewTriggerControl : MonoBehaviour {
	public Transform tutorial;
	private SpriteRenderer rend;
	private bool isBlinking;
	private int blinkCount;
	private float shownTime;
	private float hiddenTime;
	
	void Awake(){
		rend =tutorial.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isBlinking){
			Blink();
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Angel"){
			isBlinking = true;
		}
	}
	void Blink(){
		// blinkCount runs from 0 through 3 here, so four cycles of about 0.6 s shown and 0.6 s
		// hidden play before the object is destroyed.
		if(blinkCount<=3){
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,255);
			shownTime+= Time.deltaTime;
			if(shownTime>0.6f){
				rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,0);
				hiddenTime+=Time.deltaTime;
				if(hiddenTime>0.6f){
				hiddenTime =0;
				shownTime =0;
				blinkCount++;
			
				}
			}
		}else{
			Destroy(transform.gameObject);
		}
	}
}
