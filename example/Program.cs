// Plays the first level as the engine would, with the player's moves and keys, and prints what
// the scripts do.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnitySampleAssets._2D;

// Plays the lamp level by building a Scene1, driving its victim, angel and keys through helper
// calls, and printing a line each time a watched value changes after a frame. The afterFrame hook
// is the only link between the frame loop and the output, so every step that runs frames also
// reports. Each step waits either a fixed number of frames or until a condition holds, and the
// steps must run in this order.
Scene1 s = new Scene1();
int frame = 0;
// Each getter is read after every frame; the lamp entries rely on Scene1 being built with its
// lamp, the default.
var watched = new Dictionary<string, Func<object>> {
	["victim dead"] = () => s.victim.GetComponent<DeathBehaviour>().isDead,
	["lamp gravityScale"] = () => s.lamp.GetComponent<Rigidbody2D>().gravityScale,
	["lamp sprite smashed"] = () => s.lamp.GetComponent<SpriteRenderer>().sprite != s.lampSprite,
	["lamp sound playing"] = () => s.lamp.GetComponent<AudioSource>().isPlaying,
	["sepia"] = () => s.Sepia,
	["fader at full alpha"] = () => s.fader.GetComponent<SpriteRenderer>().color.a == 1,
	["white fader at full alpha"] = () => s.whiteFader.GetComponent<SpriteRenderer>().color.a == 1,
	["white flash sound playing"] = () => s.god.GetComponent<AudioSource>().isPlaying,
	["angel active"] = () => s.angel.activeSelf ? "at " + s.angel.transform.position : "no",
	["angel controls"] = () => s.angel.GetComponent<Platformer2DUserControl>().enabled,
	["victim colliders are triggers"] = () => s.victim.GetComponent<BoxCollider2D>().isTrigger,
	["victim animator Reverse"] = () => s.VictimAnimator.GetBool("Reverse"),
	["victim animator speed"] = () => s.VictimAnimator.speed,
	["victim faces right"] = () => s.victim.transform.localScale.x > 0,
	["canDie"] = () => s.godscript.canDie,
	["angel can disable"] = () => s.angel.GetComponent<DisableTrapControl>().canDisable,
	["tutorial hint shown"] = () => s.hint.GetComponent<SpriteRenderer>().color.a > 0,
	["tutorial zone present"] = () => Engine.objects.Contains(s.tutorialZone),
	["lamp disabled"] = () => s.lamp.GetComponent<LampBehaviour>().isDisabled,
	["pause menu shown"] = () => s.pauseMenu.activeSelf,
	["timeScale"] = () => Time.timeScale,
};
var seen = new Dictionary<string, string>();
s.afterFrame = () => {
	frame++;
	foreach (var w in watched) {
		// Values are compared as strings, so a Vector3 that moves less than 0.005 prints
		// unchanged.
		string now = w.Value().ToString();
		// The first reading of a key is only stored, so nothing prints until a value differs from
		// the frame before.
		if (seen.TryGetValue(w.Key, out string before) && before != now)
			Console.WriteLine($"  [{frame / 60f:0.00} s] {w.Key}: {now}");
		seen[w.Key] = now;
	}
};
RecordMotion recorder = s.victim.GetComponent<RecordMotion>();
string Victim() => $"victim at {s.victim.transform.position}";

// A first frame runs Awake and Start and records the baseline values before anything moves.
s.Frames(1);
Console.WriteLine("Scene1 loaded. The victim steps left, then walks right with a hop to the lamp.");
s.Walk(-0.5f, 15);
// Walks to x = 2 over 60 frames; the height 0.5·4·t(1−t) peaks at 0.5 on frame 30.
s.Walk(2, 60, 0.5f);
Console.WriteLine($"{Victim()}, {recorder.lstPositions.Count} positions recorded; it enters the lamp's trigger.");
s.LampFallsOnVictim();
Console.WriteLine("The lamp fell and smashed on the victim. Two seconds later the past begins:");
// Stops early, before any frame, once sepia is on.
s.Frames(200, () => s.Sepia);
Console.WriteLine($"The victim walks its path backwards ({Victim()}):");
Scene1.Touch(s.smashTrigger, s.lampCollider, "OnTriggerExit2D");
s.Frames(600, () => s.godscript.canDie);
Console.WriteLine($"Rewind over ({Victim()}, lamp back at {s.lamp.transform.position}); the victim replays forwards.");
s.Frames(60);
Console.WriteLine($"{Victim()}. The player steers the angel into the zone and the tutorial zone:");
s.AngelInZone(true);
Scene1.Touch(s.tutorialZone, s.angel);
s.Frames(300);
Console.WriteLine($"{Victim()}. The player presses E:");
s.Press(KeyCode.E);
s.Frames(30);
Console.WriteLine($"Recording again: {recorder.lstPositions.Count} positions. The player presses Esc:");
s.Press(KeyCode.Escape);
// Counted right after Esc so the next 30 frames show whether recording goes on while paused.
int paused = recorder.lstPositions.Count;
s.Frames(30);
Console.WriteLine($"Paused for 0.5 s: {paused} -> {recorder.lstPositions.Count} positions. The player clicks Resume:");
s.resumeButton.GetComponent<ResumeScript>().ResumeButton();
s.Frames(1);
