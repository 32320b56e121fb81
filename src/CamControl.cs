/*
 * Each frame, passes the joystick's horizontal input to the spawned camera rig as "SetDeltaMouseX"
 * through SendMessage, and sends nothing while UnityAdsControl reports an ad in progress.
 */
using UnityEngine;

public class CamControl : MonoBehaviour {

	public Joystick js;	
	public GameObject camControl;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void Setup(){
		if(camControl == null){
			// "(Clone)" is the suffix Unity gives an instantiated copy, which matches the rig that
			// CourseBallStart spawns.
			camControl = GameObject.Find("CamControl(Clone)");
		}
	}
		
	// Update is called once per frame
	void Update () {
		
		if(UnityAdsControl.Instance.InProcess)
		{
			return;
		}
		if(camControl == null){
			// The lookup retries each frame until the rig exists; input is sent from the following
			// frame on.
			camControl = GameObject.Find("CamControl(Clone)");
		} else {
			camControl.SendMessage("SetDeltaMouseX", js.input.x);
		}
	}
}
