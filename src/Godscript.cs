/*
 * Runs a rewind loop around a victim. Victim motion, and trap motion when a trap is set, is
 * recorded from Start. After the victim dies and deathTimer runs out, the scene switches to a
 * sepia past: the angel spawns, and the victim replays backwards with the angel frozen. Then the
 * victim replays forwards with the angel under player control. The past ends with FinishPast when
 * the trap or pit is disabled while the victim lives, or when the victim dies while canDie is
 * true. Recording then starts again.
 */
using UnityEngine;
using UnitySampleAssets._2D;

public class Godscript : MonoBehaviour {

	public Transform victim;
	public Transform angel;
	public Transform angelStartPosition;
	public Transform trap;
	public Transform fader;
	public Transform whiteFader;
	public Transform deathPit;
	public float defaultDeathTimer = 2;
	public bool canDie = true;

	private AudioSource whiteFlashSound;
	private ReplayPath victimReplayer;
	private RecordMotion victimRecorder;
	private BoxCollider2D victimBox;
	private CircleCollider2D victimCircle;
	private ReplayPathScenery trapReplayer;
	private RecordMotionScenery trapRecorder;
	private Platformer2DUserControl angelController;
	private DeathBehaviour victimDeath;
	private LampBehaviour trapController;
	private DeathPitBehaviour pitController;
	private SepiaToneEffect sepia;
	private FlashControl flash;
	private FlashControl whiteFlash;
	private float deathTimer;
	private bool victimDead;
	private bool isPast;

	void Awake(){
		sepia = Camera.main.transform.GetComponent<SepiaToneEffect>();
		flash = fader.GetComponent<FlashControl>();
		whiteFlash = whiteFader.GetComponent<FlashControl>();
		victimReplayer = victim.GetComponent<ReplayPath>();
		victimRecorder = victim.GetComponent<RecordMotion>();
		victimDeath = victim.GetComponent<DeathBehaviour>();
		victimBox = victim.GetComponent<BoxCollider2D>();
		victimCircle = victim.GetComponent<CircleCollider2D>();
		// Trap and pit are optional, so the trap fields stay null when no trap is assigned.
		if(trap != null){
			trapReplayer = trap.GetComponent<ReplayPathScenery>();
			trapRecorder = trap.GetComponent<RecordMotionScenery>();
			trapController = trap.GetComponent<LampBehaviour>();
		}
		if(deathPit != null){
			pitController = deathPit.GetComponent<DeathPitBehaviour>();
		}
		angelController = angel.GetComponent<Platformer2DUserControl>();
		whiteFlashSound = GetComponent<AudioSource>();
	}
	// Use this for initialization
	void Start () {
		ResetTimer ();
		victimRecorder.StartRecording ();
		if(trapRecorder != null)
			trapRecorder.StartRecording();
	}
	
	// Update is called once per frame
	void Update () {
		// When no LampBehaviour is found, this reads pitController, so a scene needs either a trap
		// with LampBehaviour or a death pit.
		bool isTrapDisabled = (trapController != null)?trapController.isDisabled:pitController.isDisabled;

		// Deaths during the past do not start the timer; they are handled in the isPast block
		// below.
		if (!isPast && victimDeath.isDead)
			victimDead = true;

		if (victimDead && deathTimer > 0)
			deathTimer -= Time.deltaTime;

		// With the default of 2, the victim lies dead for about two seconds before the rewind
		// starts.
		if (victimDead && deathTimer <= 0) {
			isPast = true;
			canDie = false;
			Flash ();
			Resurrect ();
			SetSepia (true);
			SpawnAngel ();
			SetAngelControls (false);
			ReplayBackwards ();
			// The flags are cleared so that stale results from an earlier replay do not trigger
			// the phases below at once.
			victimReplayer.forwardsFinished = false;
			victimReplayer.backwardsFinished = false;
			SetVictimColliders (false);
		}
		
		if (isPast) {
			// Once the backward replay ends, the forward replay starts with the angel playable.
			// Clearing the flag makes this run only once per rewind.
			if (victimReplayer.backwardsFinished) {
				WhiteFlash ();
				SetAngelControls (true);
				ReplayForwards ();
				canDie = true;
				victimReplayer.backwardsFinished = false;
			}
			// Disabling the trap with the victim alive ends the past, and a fresh recording begins
			// from here.
			if(isTrapDisabled && !victimDeath.isDead){
				print("disabled");
				FinishPast();
				victimRecorder.StartRecording ();
			}
			
			if(victimReplayer.forwardsFinished){
				SetVictimColliders(true);
			}

			// canDie stays false during the backward replay, so deaths there are undone at once
			// instead of ending the past.
			if (victimDeath.isDead) {
				if (canDie) {
					FinishPast ();
				} else {
					Resurrect ();
				}
			}

		}

	}
	
	void FinishPast(){
		Flash ();
		DespawnAngel ();
		SetSepia (false);
		StopReplay ();
		victimReplayer.forwardsFinished = false;
		victimReplayer.backwardsFinished = false;
		isPast = false;
		
		ResetTimer ();
		SetVictimColliders (true);
	}
	
	void Flash(){
		flash.flashed = true;
	}
	
	void WhiteFlash(){
		whiteFlash.flashed = true;

		if(whiteFlashSound != null && !whiteFlashSound.isPlaying)
			whiteFlashSound.Play();
	}
	void SpawnAngel(){
		if (angelStartPosition != null && angel != null) {
			angel.position = angelStartPosition.position;
			angel.gameObject.SetActive(true);
		}
	}
	
	void DespawnAngel(){
		if (angel != null) {
			angel.gameObject.SetActive(false);
		}
	}
	
	void SetAngelControls(bool enabled){
		angelController.enabled = enabled;
	}

	/// <summary>
	/// Turning the colliders into triggers lets the victim pass through things during the replay.
	/// </summary>
	void SetVictimColliders(bool enabled){
		victimBox.isTrigger = !enabled;
		victimCircle.isTrigger = !enabled;
	}

	void ResetTimer(){
		deathTimer = defaultDeathTimer;
	}
	
	void Resurrect(){
		victimDeath.isDead = false;
		victimDead = false;
	}
	
	void SetSepia(bool enabled){
		sepia.enabled = enabled;
	}
	
	/// <summary>
	/// Recording stops before the paths are assigned, so the replayers get the samples taken up to
	/// the death.
	/// </summary>
	void ReplayBackwards(){
		victimRecorder.StopRecording();
		if(trapRecorder != null)
			trapRecorder.StopRecording();
		
		victimReplayer.AssignPath(victimRecorder);
		if(trapReplayer != null)
			trapReplayer.AssignPath(trapRecorder);

		victimReplayer.ReplayBackwards ();
		if(trapReplayer != null)
			trapReplayer.ReplayBackwards ();
	}
	
	void ReplayForwards(){
		
		victimReplayer.ReplayForwards();
	}
	
	void StopReplay(){
		victimReplayer.StopReplay();
	}
}
