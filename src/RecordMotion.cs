/*
 * Samples this object's position each frame while recording. When a PlatformerCharacter2D is
 * present, it also samples facing and vertical speed. The lists are public so a ReplayPath can
 * take them as its path.
 */
using UnityEngine;
using System.Collections.Generic;


public class RecordMotion : MonoBehaviour {

	private float time;
	private float minFrameTime = 0.01f;
	private bool isRecording;
	[HideInInspector]
	public List<Vector3> lstPositions = new List<Vector3>();
	[HideInInspector]
	public List<bool> lstFlips = new List<bool>();
	[HideInInspector]
	public List<float> lstVSpeed = new List<float>();
	public UnitySampleAssets._2D.PlatformerCharacter2D characterController;

	void Awake(){
		characterController = GetComponent<UnitySampleAssets._2D.PlatformerCharacter2D>();
	}

	// Update is called once per frame
	void Update () {
		if(isRecording){
			RecordValues();
		}
	}

	/// <summary>
	/// A sample is taken only on frames whose delta time is at least 0.01 s. When no character
	/// controller is found, lstFlips and lstVSpeed stay empty and can be shorter than lstPositions.
	/// </summary>
	void RecordValues(){
		time = Time.deltaTime;
		if (time >= minFrameTime) {
			lstPositions.Add(transform.position);
			if(characterController != null){
				lstFlips.Add(characterController.facingRight);
				lstVSpeed.Add(characterController.verticalSpeed);
			}
			time = 0;
		}
	}
	
	/// <summary>
	/// The lists are cleared, so each recording replaces the previous one.
	/// </summary>
	public void StartRecording(){
		lstPositions.Clear ();
		lstFlips.Clear ();
		lstVSpeed.Clear ();
		isRecording = true;
	}
	public void StopRecording(){
		isRecording = false;
	}
}
