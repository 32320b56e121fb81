/*
 * Forwards taps to the object named "ball(Clone)" as a Click message, once per tap until the tap
 * count drops back to 0, while game mode 1 sends Click every frame. Nothing runs until Setup has
 * been called.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
	private JoystickCS js;
	private GameObject inputControl;
	bool clicked;
	int gameMode;
	bool setup;

	// Use this for initialization
	void Start ()
	{
		gameMode = PlayerPrefs.GetInt ("GAME_MODE", 0);
	}

	public void Setup () {
		js = gameObject.GetComponent<JoystickCS> ();

		inputControl = GameObject.Find ("ball(Clone)");
		setup = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (UnityAdsControl.Instance.InProcess || !setup)
			return;
		if (inputControl != null && js.tapCount > 0 && !clicked) {
			inputControl.SendMessage ("Click");
			clicked = true;
		}
		if (gameMode == 1) {
			inputControl.SendMessage ("Click");
			clicked = true;
		} else if (js.tapCount == 0) {
			clicked = false;
		}
	}
}
