/*
 * Records the ball's pose every frame while the in-game playing panel is active and, once it
 * isn't, plays the recorded poses back one per frame. StartReplay saves the live pose and rewinds
 * to the first recorded frame; StopReplay puts the saved pose back. Other scripts raise
 * onBallHasFallen through BallHasFallen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ball : MonoBehaviour {
	private static Ball _I;
	
	public static Ball I { get {
		
		if(_I == null){
			_I = FindObjectOfType<Ball>();	
		}
			
		return _I;
	} }
	
	public static float hitPowerMax = 18f;
	
	public float hitPower;
	
	public struct BallPos {
		public Vector3 position;
		public Quaternion rotation;
		
		public BallPos(Vector3 p, Quaternion r) { position = p; rotation = r; }
	}
	
	private List<BallPos> pos;
	private int posI;
	
	private Vector3 origPos;
	private Quaternion origRot;
	
	public static event System.Action onBallHasFallen;
	
	// Use this for initialization
	void Start () {
		pos = new List<BallPos>();
	}
	
	// Update is called once per frame
	void Update () {
		if(UIIngame.I != null && UIIngame.I.pnlPlaying.activeSelf){
			pos.Add(new BallPos(transform.position, transform.rotation));
		} else {
			// After the last recorded frame, the ball stays at that final pose.
			if(posI < pos.Count){
				transform.position = pos[posI].position;
				transform.rotation = pos[posI].rotation;
				posI++;
			}
		}
	}
	
	public void StartReplay(){
		origPos = transform.position;
		origRot = transform.rotation;
		posI = 0;
	}
	public void StopReplay(){
		transform.position = origPos;
		transform.rotation = origRot;
	}
	
	public void SetHitPower(float p){
		hitPower = p;
	}
	
	public void BallHasFallen(){
		// The null check skips the raise when nothing has subscribed.
		if(onBallHasFallen != null)
			onBallHasFallen();
	}
}
