/*
 * Starts the splineMove on this object and pauses it at once, then resumes it when the up arrow is
 * pressed while the tween is stopped. While the tween is not playing, a box at the right edge
 * shows infoText, which ShowInformation replaces.
 */
using UnityEngine;
using DG.Tweening;

public class CameraInputDemo : MonoBehaviour {

	SWS.splineMove myMove;
	public string infoText = "Welcome to this customized input example";
	
	// Use this for initialization
	void Start () 
	{
		myMove = this.gameObject.GetComponent<SWS.splineMove>();
		myMove.StartMove();
		myMove.Pause(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(myMove.tween == null || myMove.tween.IsPlaying()) return;
		
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{	myMove.Resume();	}
	}
	
	void OnGUI()
	{
		if(myMove.tween != null && myMove.tween.IsPlaying()) return;
		
		GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
		Rect info = new Rect((Screen.width - 130), (Screen.height / 2) + 10, 110, 90);
		GUI.Label(info, infoText);
	}

	public void ShowInformation(string text)
	{	infoText = text;	}
}
