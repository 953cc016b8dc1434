using UnityEngine;

/// <summary>
/// On a fader. Setting flashed shows the sprite at full alpha, which then fades back to 0.
/// </summary>
public class FlashControl : MonoBehaviour {
	public bool flashed;
	public float fadeSpeed = 2;
	private SpriteRenderer rend;

	void Awake(){
		rend = GetComponent<SpriteRenderer>();
	}

	void Update () {
		Color color = rend.color;
		if(flashed){
			flashed = false;
			color.a = 1;
		}else if(color.a > 0){
			color.a -= fadeSpeed * Time.deltaTime;
			if(color.a < 0){
				color.a = 0;
			}
		}
		rend.color = color;
	}
}
