using System;
using UnityEngine;
using UnitySampleAssets._2D;

/// <summary>
/// Does the engine's part for the first level: builds in code the objects that Scene1 would hold,
/// runs frames, moves objects and sends the trigger messages where the engine's physics would.
/// </summary>
public class Scene1 {
	public GameObject god, victim, angel, angelStart, lamp, fallTrigger, smashTrigger, killCollider, lampCollider;
	public GameObject deathPit, zone, tutorialZone, hint, fader, whiteFader, mainCamera, pauseMenu, resumeButton;
	public Godscript godscript;
	public Sprite lampSprite = new Sprite();
	/// <summary>Called after each frame; the example prints what changed.</summary>
	public Action afterFrame = () => { };

	/// <summary>Loads Scene1, with a lamp trap or, with deathPit, a death pit and no lamp.</summary>
	public Scene1(bool withDeathPit = false) {
		Engine.Reset();
		Application.levelNames = new[] { "Title", "Scene1", "PauseMenu" };
		Application.LoadLevel("Scene1");

		mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<SepiaToneEffect>().enabled = false;

		victim = new GameObject("Victim") { tag = Tags.PLAYER };
		victim.AddComponent<PlatformerCharacter2D>();
		victim.AddComponent<RecordMotion>();
		victim.AddComponent<ReplayPath>();
		victim.AddComponent<DeathBehaviour>();
		victim.AddComponent<Platformer2DUserControl>();
		victim.AddComponent<BoxCollider2D>();
		victim.AddComponent<CircleCollider2D>();
		victim.AddComponent<Rigidbody2D>();
		victim.AddComponent<Animator>();

		angel = new GameObject("Angel") { tag = "Angel" };
		angel.AddComponent<Platformer2DUserControl>();
		angel.AddComponent<BoxCollider2D>();
		DisableTrapControl disabler = angel.AddComponent<DisableTrapControl>();
		angel.SetActive(false);
		angelStart = new GameObject("AngelStartPosition");
		angelStart.transform.position = new Vector3(-3, 2, 0);

		god = new GameObject("God");
		godscript = god.AddComponent<Godscript>();
		god.AddComponent<AudioSource>();
		godscript.victim = victim.transform;
		godscript.angel = angel.transform;
		godscript.angelStartPosition = angelStart.transform;

		if (withDeathPit) {
			deathPit = new GameObject("DeathPit");
			deathPit.AddComponent<DeathPitBehaviour>();
			deathPit.AddComponent<BoxCollider2D>().isTrigger = true;
			godscript.deathPit = disabler.trap = deathPit.transform;
		} else {
			lamp = new GameObject("Lamp");
			lamp.transform.position = new Vector3(2, 3, 0);
			lamp.AddComponent<LampBehaviour>();
			lamp.AddComponent<RecordMotionScenery>();
			lamp.AddComponent<ReplayPathScenery>();
			lamp.AddComponent<Rigidbody2D>().gravityScale = 0;
			lamp.AddComponent<SpriteRenderer>().sprite = lampSprite;
			lamp.AddComponent<AudioSource>();
			godscript.trap = disabler.trap = lamp.transform;
			fallTrigger = Child("FallTrigger", lamp);
			fallTrigger.AddComponent<TriggerBehaviour>().god = god.transform;
			killCollider = Child("KillCollider", lamp);
			killCollider.tag = Tags.LAMP;
			lampCollider = Child("LampCollider", lamp);
			smashTrigger = Child("SmashTrigger", lamp);
			SmashTriggerBehaviour smash = smashTrigger.AddComponent<SmashTriggerBehaviour>();
			smash.lamp = lamp.transform;
			smash.A = new Sprite();
			smash.killCollider = killCollider.transform;
			smash.fallCollider = fallTrigger.transform;
			smash.lampCollider = lampCollider.transform;
		}

		zone = new GameObject("AngelZone");
		zone.AddComponent<AngelTriggerControl>();
		hint = new GameObject("TutorialHint");
		hint.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		tutorialZone = new GameObject("TutorialZone");
		tutorialZone.AddComponent<AngelNewTriggerControl>().tutorial = hint.transform;
		godscript.fader = (fader = Fader("Fader")).transform;
		godscript.whiteFader = (whiteFader = Fader("WhiteFader")).transform;

		pauseMenu = new GameObject("PauseMenu");
		pauseMenu.SetActive(false);
		new GameObject("Pause").AddComponent<PauseScript>().menu = pauseMenu;
		resumeButton = Child("ResumeButton", pauseMenu);
		resumeButton.AddComponent<ResumeScript>().menu = pauseMenu;
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.AddComponent<BoxCollider2D>().isTrigger = true;
		return child;
	}

	static GameObject Fader(string name) {
		GameObject fader = new GameObject(name);
		fader.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		fader.AddComponent<FlashControl>();
		return fader;
	}

	public bool Sepia => mainCamera.GetComponent<SepiaToneEffect>().enabled;
	public Animator VictimAnimator => victim.GetComponent<Animator>();

	/// <summary>Runs frames at 1/60 s, at most count, until the condition holds.</summary>
	public void Frames(int count, Func<bool> until = null) {
		for (int n = 0; n < count && (until == null || !until()); n++) {
			Engine.Frame();
			afterFrame();
		}
	}

	/// <summary>The player walks the victim to x over the frames, hopping as high as hop.</summary>
	public void Walk(float x, int frames, float hop = 0) {
		Vector3 from = victim.transform.position;
		for (int i = 1; i <= frames; i++) {
			float t = (float)i / frames;
			victim.transform.position = new Vector3(from.x + (x - from.x) * t, from.y + hop * 4 * t * (1 - t), 0);
			Frames(1);
		}
	}

	/// <summary>Sends the message that the engine sends when a collider of from meets one of to.</summary>
	public static void Touch(GameObject to, GameObject from, string message = "OnTriggerEnter2D") {
		to.SendMessage(message, from.GetComponent<Collider2D>());
	}

	/// <summary>The victim walks into the lamp's trigger; if the lamp falls, it smashes on the victim.</summary>
	public void LampFallsOnVictim() {
		Touch(fallTrigger, victim);
		if (lamp.GetComponent<Rigidbody2D>().gravityScale > 0) {
			for (int i = 1; i <= 10; i++) {
				lamp.transform.position = new Vector3(2, 3 - 0.2f * i, 0);
				Frames(1);
			}
			Touch(smashTrigger, lampCollider);
			Touch(victim, killCollider);
		}
	}

	/// <summary>The player steers the angel into the zone around the trap, or out of it.</summary>
	public void AngelInZone(bool inside) {
		angel.transform.position = new Vector3(inside ? 1 : -3, 0, 0);
		Touch(zone, angel, inside ? "OnTriggerEnter2D" : "OnTriggerExit2D");
	}

	public void Press(KeyCode key) {
		Input.Press(key);
		Frames(1);
	}
}
