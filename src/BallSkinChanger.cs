/*
 * Replaces the tagged ball's mesh and material with those of Utility.instance.selectedObject,
 * doubles its scale and sets its sphere collider radius to 0.045. Nothing changes when no object
 * is selected, and SetBallSkin is public so it can run again after Start.
 */
using UnityEngine;

public class BallSkinChanger : MonoBehaviour {

	void Start(){
		SetBallSkin();
	}

	public void SetBallSkin(){
		if(Utility.instance != null && Utility.instance.selectedObject != null){
			GameObject ball = GameObject.FindGameObjectWithTag("ball");
			ball.transform.localScale = Vector3.one*2f;
			ball.GetComponent<MeshFilter>().mesh = Utility.instance.selectedObject.GetComponent<MeshFilter>().sharedMesh;
			ball.GetComponent<MeshRenderer>().material = Utility.instance.selectedObject.GetComponent<MeshRenderer>().sharedMaterial;
			ball.GetComponent<SphereCollider>().radius = 0.045f;
		}
	}
}
