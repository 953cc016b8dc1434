// Stand-in for the classes of Unity's sample and standard assets that the scripts in src/ call:
// no image effect and no physics, only the state the scripts read and switch.
using UnityEngine;

/// <summary>The camera's sepia image effect; Godscript turns it on and off.</summary>
public class SepiaToneEffect : MonoBehaviour { }

namespace UnitySampleAssets._2D {
	/// <summary>
	/// Follows its own transform's motion each frame: facing from the sign of the x motion,
	/// vertical speed from the y motion over deltaTime.
	/// </summary>
	public class PlatformerCharacter2D : MonoBehaviour {
		public bool facingRight = true;
		public float verticalSpeed;
		Vector3 last;

		void Start() {
			last = transform.position;
		}

		void Update() {
			Vector3 p = transform.position;
			if (p.x != last.x)
				facingRight = p.x > last.x;
			verticalSpeed = Time.deltaTime > 0 ? (p.y - last.y) / Time.deltaTime : 0;
			last = p;
		}
	}

	/// <summary>The player's controls; the caller moves the character itself.</summary>
	public class Platformer2DUserControl : MonoBehaviour { }
}
