/*
 * Plays Scene1 through xUnit tests, much as example/Program.cs does, and asserts the state the
 * scripts leave behind. xUnit creates a new GameTests for each test, so each test builds its own
 * Scene1. Scene1's constructor resets the static Engine, Time and Input state, which is why test
 * parallelization is disabled for the whole assembly. The helper methods are steps that tests
 * chain: DieUnderLamp, then Rewind, then EndRewind or DisableTrap. Each waits on Scene1.Frames
 * with a frame cap and a stop condition. Printed captures what the scripts write to the console.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnitySampleAssets._2D;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the example's Scene1 and plays it as the player would.</summary>
public class GameTests {
	/// <summary>
	/// The Scene1 constructor calls Engine.Reset, so objects, keys and timeScale left over from an
	/// earlier test are cleared before this scene is built.
	/// </summary>
	Scene1 s = new Scene1();

	T Victim<T>() where T : class => s.victim.GetComponent<T>();

	/// <summary>
	/// The first frame runs Awake and Start. The victim then walks from the origin to x 2 in 30
	/// frames, which puts it under the lamp before the fall trigger is touched.
	/// </summary>
	void DieUnderLamp() {
		s.Frames(1);
		s.Walk(2, 30);
		s.LampFallsOnVictim();
	}

	/// <summary>
	/// Returns as soon as sepia turns on. Two seconds after the death is about 120 frames, so 200
	/// leaves room to spare.
	/// </summary>
	void Rewind() => s.Frames(200, () => s.Sepia);

	/// <summary>
	/// Stops on the first frame where canDie holds again, which marks the end of the rewind. The
	/// call gives up after 900 frames.
	/// </summary>
	void EndRewind() => s.Frames(900, () => s.godscript.canDie);

	/// <summary>
	/// Press runs the frame in which E is down. The extra frame lets every Update run once more
	/// with the trap already disabled.
	/// </summary>
	void DisableTrap() {
		s.AngelInZone(true);
		s.Press(KeyCode.E);
		s.Frames(1);
	}

	/// <summary>
	/// MonoBehaviour.print writes to Console, so Out is swapped. The finally block puts the real
	/// writer back even if act throws.
	/// </summary>
	static string Printed(Action act) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			act();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void DeathRewindsTimeTwoSecondsLater() {
		s.Frames(1);
		s.Walk(-0.5f, 15);
		s.Walk(2, 60, 0.5f);
		s.LampFallsOnVictim();
		Assert.True(Victim<DeathBehaviour>().isDead);
		// The death comes after 1 + 15 + 60 frames. Sepia must still be off 115 frames later and
		// must turn on within the next 10, which is about two seconds at 1/60 s per frame.
		s.Frames(115);
		Assert.False(s.Sepia);
		s.Frames(10, () => s.Sepia);

		Assert.True(s.Sepia);
		Assert.False(Victim<DeathBehaviour>().isDead);
		Assert.Equal(1, s.fader.GetComponent<SpriteRenderer>().color.a);
		Assert.True(s.angel.activeSelf);
		// Vector3 equality allows a 1e-5 gap, so Assert.Equal compares the positions within that
		// tolerance.
		Assert.Equal(s.angelStart.transform.position, s.angel.transform.position);
		Assert.False(s.angel.GetComponent<Platformer2DUserControl>().enabled);
		Assert.True(Victim<BoxCollider2D>().isTrigger && Victim<CircleCollider2D>().isTrigger);
		Assert.True(s.VictimAnimator.GetBool("Reverse"));

		// The victim walks its path backwards: the hop, then the step to the left, facing left.
		float minX = 2;
		bool airborne = false, facedLeft = false;
		// Frames checks the condition before each frame, so this lambda samples the state once per
		// frame and also ends the wait.
		s.Frames(900, () => {
			minX = Math.Min(minX, s.victim.transform.position.x);
			airborne |= !s.VictimAnimator.GetBool("Ground") && s.VictimAnimator.GetFloat("vSpeed") != 0;
			facedLeft |= s.victim.transform.localScale.x < 0;
			return s.godscript.canDie;
		});
		// The step to x -0.5 is the leftmost point of the recorded path, so reaching it proves the
		// backwards replay went all the way.
		Assert.Equal(-0.5f, minX, 3);
		Assert.True(airborne);
		Assert.True(facedLeft);
		// The victim ends back at the origin, where it stood before the first walk. The lamp ends
		// back at its start at (2, 3, 0).
		Assert.Equal(new Vector3(0, 0, 0), s.victim.transform.position);
		Assert.Equal(new Vector3(2, 3, 0), s.lamp.transform.position);

		// Scenery without a rigidbody replays too.
		GameObject box = new GameObject("Box");
		RecordMotionScenery recorder = box.AddComponent<RecordMotionScenery>();
		// The first frame gives the new box's recorder its Awake and Start before the box moves.
		// The frame after the move records the position x 1.
		s.Frames(1);
		box.transform.position = new Vector3(1, 0, 0);
		s.Frames(1);
		recorder.StopRecording();
		ReplayPathScenery replay = box.AddComponent<ReplayPathScenery>();
		// The replay component needs its own Awake and Start frame before AssignPath is called.
		s.Frames(1);
		replay.AssignPath(recorder);
		replay.ReplayForwards();
		s.Frames(60);
		Assert.Equal(0.5f, box.transform.position.x, 3);
	}

	[Fact]
	public void EndOfRewindGivesTheAngelControlAndReplaysForwards() {
		DieUnderLamp();
		Rewind();
		EndRewind();
		SpriteRenderer white = s.whiteFader.GetComponent<SpriteRenderer>();
		Assert.Equal(1, white.color.a);
		Assert.True(s.god.GetComponent<AudioSource>().isPlaying);
		Assert.True(s.angel.GetComponent<Platformer2DUserControl>().enabled);
		Assert.False(s.VictimAnimator.GetBool("Reverse"));
		Assert.Equal(0.5f, s.VictimAnimator.speed);

		// FlashControl lowers alpha by fadeSpeed times deltaTime, which is 2/60 per frame. After
		// 30 frames, 1 - 30 × 2/60 = 0.
		s.Frames(30);
		Assert.Equal(0, white.color.a);
		Assert.True(Victim<BoxCollider2D>().isTrigger);
		Assert.True(s.victim.transform.position.x > 0);
		// The extra frame after forwardsFinished lets the end of the replay take effect before its
		// final state is checked.
		s.Frames(2000, () => Victim<ReplayPath>().forwardsFinished);
		s.Frames(1);
		Assert.Equal(new Vector3(2, 0, 0), s.victim.transform.position);
		Assert.False(Victim<BoxCollider2D>().isTrigger || Victim<CircleCollider2D>().isTrigger);
		Assert.True(s.Sepia);
	}

	[Fact]
	public void AngelDisablesTheTrapOnlyInTheZoneAndThePastEnds() {
		DieUnderLamp();
		Rewind();
		DisableTrapControl control = s.angel.GetComponent<DisableTrapControl>();
		s.AngelInZone(true);
		Assert.True(control.canDisable);
		// Leaving the zone must clear canDisable. E pressed outside the zone must then change
		// nothing, and the past must keep running.
		s.AngelInZone(false);
		Assert.False(control.canDisable);
		s.Press(KeyCode.E);
		Assert.False(s.lamp.GetComponent<LampBehaviour>().isDisabled);
		Assert.True(s.Sepia);

		Assert.Equal("disabled", Printed(DisableTrap).Trim());
		Assert.True(s.lamp.GetComponent<LampBehaviour>().isDisabled);
		Assert.False(s.Sepia);
		Assert.False(s.angel.activeSelf);
		Assert.False(Victim<BoxCollider2D>().isTrigger);
		int recorded = Victim<RecordMotion>().lstPositions.Count;
		// One position is expected per frame once recording resumes: 10 frames give 10 more
		// entries.
		s.Frames(10);
		Assert.Equal(recorded + 10, Victim<RecordMotion>().lstPositions.Count);
	}

	[Fact]
	public void DeathDuringRewindIsUndoneAndALaterDeathRewindsAgain() {
		DieUnderLamp();
		Rewind();
		// A kill during the rewind must be cleared within one frame and must not end the past.
		Scene1.Touch(s.victim, s.killCollider);
		s.Frames(1);
		Assert.False(Victim<DeathBehaviour>().isDead);
		Assert.True(s.Sepia);

		EndRewind();
		// After the rewind the same touch counts as a death. Sepia turns off at once and comes
		// back about two seconds later.
		Scene1.Touch(s.victim, s.killCollider);
		s.Frames(1);
		Assert.False(s.Sepia);
		Assert.False(s.angel.activeSelf);
		s.Frames(115);
		Assert.False(s.Sepia);
		s.Frames(10, () => s.Sepia);
		Assert.True(s.Sepia);
	}

	[Fact]
	public void ARecordingStartedAgainReplaysOnlyItsOwnFacingAndVerticalSpeed() {
		RecordMotion recorder = Victim<RecordMotion>();
		ReplayPath replay = Victim<ReplayPath>();
		s.Frames(1);
		s.Walk(-1, 30, 1);
		// Godscript starts recording again once the trap is disabled, and replays it at the next rewind.
		recorder.StartRecording();
		s.Walk(1, 60);
		recorder.StopRecording();
		replay.AssignPath(recorder);
		replay.ReplayBackwards();

		float scale = s.victim.transform.localScale.x;
		s.Frames(900, () => {
			Assert.Equal(0, s.VictimAnimator.GetFloat("vSpeed"));
			Assert.Equal(scale, s.victim.transform.localScale.x);
			return replay.backwardsFinished;
		});
		Assert.True(replay.backwardsFinished);
	}

	[Fact]
	public void LampFallsOnlyWhenTheVictimEntersWhileItCanDie() {
		s.Frames(1);
		Rigidbody2D body = s.lamp.GetComponent<Rigidbody2D>();
		// The angel's entry must not drop the lamp. The victim's entry must drop it only while
		// canDie is true.
		Scene1.Touch(s.fallTrigger, s.angel);
		s.godscript.canDie = false;
		Scene1.Touch(s.fallTrigger, s.victim);
		Assert.Equal(0, body.gravityScale);
		s.godscript.canDie = true;
		Scene1.Touch(s.fallTrigger, s.victim);
		Assert.Equal(5, body.gravityScale);
	}

	[Fact]
	public void SmashShowsTheSmashedLampUntilItLeavesUnlessDisabled() {
		s.Frames(1);
		SmashTriggerBehaviour smash = s.smashTrigger.GetComponent<SmashTriggerBehaviour>();
		SpriteRenderer lamp = s.lamp.GetComponent<SpriteRenderer>();
		Rigidbody2D body = s.lamp.GetComponent<Rigidbody2D>();
		GameObject[] colliders = { s.killCollider, s.fallTrigger, s.lampCollider };
		// The kill collider entering must not smash the lamp. Only the lamp collider does, and
		// only that collider's exit restores the sprite.
		Scene1.Touch(s.smashTrigger, s.killCollider);
		Assert.Same(s.lampSprite, lamp.sprite);
		Scene1.Touch(s.smashTrigger, s.lampCollider);
		Assert.Same(smash.A, lamp.sprite);
		Assert.True(s.lamp.GetComponent<AudioSource>().isPlaying);
		Scene1.Touch(s.smashTrigger, s.victim, "OnTriggerExit2D");
		Assert.Same(smash.A, lamp.sprite);
		Scene1.Touch(s.smashTrigger, s.lampCollider, "OnTriggerExit2D");
		Assert.Same(s.lampSprite, lamp.sprite);

		// With A null the smash uses sprite B. It also makes the body kinematic and turns off all
		// three colliders, and the exit undoes this only while the lamp is not disabled.
		smash.A = null;
		smash.B = new Sprite();
		Scene1.Touch(s.smashTrigger, s.lampCollider);
		Assert.Same(smash.B, lamp.sprite);
		Assert.True(body.isKinematic);
		Assert.All(colliders, c => Assert.False(c.activeSelf));
		s.lamp.GetComponent<LampBehaviour>().isDisabled = true;
		Scene1.Touch(s.smashTrigger, s.lampCollider, "OnTriggerExit2D");
		Assert.True(body.isKinematic);
		Assert.All(colliders, c => Assert.False(c.activeSelf));
		s.lamp.GetComponent<LampBehaviour>().isDisabled = false;
		Scene1.Touch(s.smashTrigger, s.lampCollider, "OnTriggerExit2D");
		Assert.False(body.isKinematic);
		Assert.All(colliders, c => Assert.True(c.activeSelf));
	}

	[Fact]
	public void DeathPitKillsTheVictimUntilTheAngelDisablesIt() {
		// Replaces the lamp scene built for this test. The constructor resets Engine, so the
		// earlier objects leave the loop.
		s = new Scene1(withDeathPit: true);
		s.Frames(1);
		s.Walk(1, 30);
		Scene1.Touch(s.deathPit, s.angel);
		Scene1.Touch(s.deathPit, s.victim);
		Assert.True(Victim<DeathBehaviour>().isDead);
		Rewind();
		Assert.True(s.Sepia);

		DisableTrap();
		Assert.True(s.deathPit.GetComponent<DeathPitBehaviour>().isDisabled);
		Assert.False(s.Sepia);
		Scene1.Touch(s.deathPit, s.victim);
		Assert.False(Victim<DeathBehaviour>().isDead);
	}

	[Fact]
	public void TutorialHintBlinksFourTimesForTheAngelOnly() {
		s.Frames(1);
		SpriteRenderer hint = s.hint.GetComponent<SpriteRenderer>();
		// The victim entering must show nothing. Only the angel starts the hint.
		Scene1.Touch(s.tutorialZone, s.victim);
		s.Frames(60);
		Assert.Equal(0, hint.color.a);

		Scene1.Touch(s.tutorialZone, s.angel);
		string shown = "";
		// The cap of 1000 frames ends the loop even if the zone never leaves the scene.
		while (Engine.objects.Contains(s.tutorialZone) && shown.Length < 1000) {
			s.Frames(1);
			shown += hint.color.a > 0 ? "1" : "0";
		}
		// Four blinks are expected, each 35 to 37 frames shown and then 35 to 37 hidden, then one
		// hidden frame before the zone is gone.
		Assert.Matches("^(1{35,37}0{35,37}){4}0$", shown);
	}

	[Fact]
	public void EscFreezesTheCountdownAndRecordingUntilResumed() {
		DieUnderLamp();
		s.Press(KeyCode.Escape);
		Assert.True(s.pauseMenu.activeSelf);
		// With timeScale 0, Engine.Frame sets deltaTime to 0. The test expects 300 frames to bring
		// no sepia and no new positions.
		Assert.Equal(0, Time.timeScale);
		int recorded = Victim<RecordMotion>().lstPositions.Count;
		s.Frames(300);
		Assert.False(s.Sepia);
		Assert.Equal(recorded, Victim<RecordMotion>().lstPositions.Count);

		Assert.Equal("ahah", Printed(s.resumeButton.GetComponent<ResumeScript>().ResumeButton).Trim());
		Assert.False(s.pauseMenu.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// Within 130 frames the countdown finishes the time left from before the pause.
		s.Frames(130, () => s.Sepia);
		Assert.True(s.Sepia);
	}

	[Fact]
	public void MenusLoadRestartAndQuit() {
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<PressSpace>();
		menu.AddComponent<PressEsc>();
		Application.LoadLevel("Title");
		// Press runs a frame in which the new Menu object gets Awake, Start and Update. Update can
		// run in that same frame because Start has just marked the object started.
		s.Press(KeyCode.Space);
		Assert.Equal("Scene1", Application.loadedLevelName);
		s.Press(KeyCode.Escape);
		Assert.Equal("PauseMenu", Application.loadedLevelName);

		ButtonPlay play = menu.AddComponent<ButtonPlay>();
		play.PlayButton(0);
		Assert.Equal("Title", Application.loadedLevelName);
		play.PlayButton("Scene1");
		Assert.Equal(1, Application.loadedLevel);
		int loads = Application.levelLoads;
		menu.AddComponent<RestartScript>().Restart();
		menu.AddComponent<LevelReset>().OnPointerClick(new PointerEventData());
		// Restart and LevelReset each load a level once. Both end on Scene1.
		Assert.Equal(loads + 2, Application.levelLoads);
		Assert.Equal("Scene1", Application.loadedLevelName);
		menu.AddComponent<QuitScript>().TurnOff();
		Assert.True(Application.quitting);
	}
}
