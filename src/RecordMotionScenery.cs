/*
 * Records this scenery object's position on frames lasting at least 0.01 s, for later replay.
 */
using UnityEngine;
using System.Collections.Generic;


public class RecordMotionScenery : MonoBehaviour {

	private float time;
	private float minFrameTime = 0.01f;
	private bool isRecording;
	[HideInInspector]
	public List<Vector3> lstPositions = new List<Vector3>();

	// Use this for initialization
	void Start () {
		// Recording begins here without any outside call, and each StartRecording call discards
		// earlier samples.
		StartRecording();
	}
	
	// Update is called once per frame
	void Update () {
		if(isRecording){
			RecordValues();
		}
	}
	
	void RecordValues(){
		time = Time.deltaTime;
		if (time >= minFrameTime) {
			lstPositions.Add(transform.position);
			time = 0;
		}
	}
	
	public void StartRecording(){
		lstPositions.Clear ();
		isRecording = true;
	}
	public void StopRecording(){
		isRecording = false;
	}
}
