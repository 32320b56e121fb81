/*
 * Switches the ball's physics material and layer for power-ups, and relays hit and stop events to
 * UIUpgrades when it exists. ApplyBounceMaterial and ApplyGhost change the ball until OnBallStop,
 * which puts back the normal material and the default layer.
 */
using UnityEngine;

public class BallPowerups : MonoBehaviour {

	private static BallPowerups _I;
	
	public static BallPowerups I { get {
		
		if(_I == null){
			_I = FindObjectOfType<BallPowerups>();	
		}
			
		return _I;
	} }
		
	public PhysicMaterial normal;
	public PhysicMaterial bounce;
	/// <summary>
	/// These are layer indices, assigned directly to gameObject.layer.
	/// </summary>
	public int defaultLayer;
	public int ghostLayer;

	private Collider c;
	private Rigidbody rb;
	public bool isStopped;
	
	// Use this for initialization
	void Start () {
		c = GetComponent<Collider>();
		rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ApplyBounceMaterial(){
		c.material = bounce;
	}
	
	public void OnBallHit(){
		isStopped = false;
		if(UIUpgrades.I != null){
			UIUpgrades.I.OnBallHit();
		}
	}
	
	public void OnBallStop(){
		isStopped = true;
		c.material = normal;
		gameObject.layer = defaultLayer;
		if(UIUpgrades.I != null){
			UIUpgrades.I.OnBallStopped();
		}
	}
	
	public void ApplyGhost(){
		gameObject.layer = ghostLayer;
	}
}
