/*
 * Spawns the ball and the camera rig at this object's position and rotation when StartGame runs.
 */
using UnityEngine;

public class CourseBallStart : MonoBehaviour {
	private static CourseBallStart _I;
	
	public static CourseBallStart I { get {
		
		if(_I == null){
			_I = FindObjectOfType<CourseBallStart>();	
		}
			
		return _I;
	} }
	
	public GameObject ball;
	public GameObject camControl;
	
	public void StartGame () {
		// Each field is overwritten with its spawned copy, so a later call clones that copy rather
		// than the original.
		ball = Instantiate(ball, transform.position, transform.rotation);
		camControl = Instantiate(camControl, transform.position, transform.rotation);
			
	}
}
