/*
 * Checks touches against two square zones sized as a fraction of screen width, setting input to 1
 * in the upper zone, -1 in the lower zone and 0 otherwise. Nothing is read while time is paused.
 */
using UnityEngine;

public class UpDown : MonoBehaviour {
	public float x;
	public float y;
	public float width;
	public Texture2D up;
	public Texture2D down;
	float xC;float yC;
	public float widthC;
	public float input = 0;
	Rect rUp;
	Rect rDown;

	// Use this for initialization
	void Start () {
		widthC = Screen.width*width;
		xC = Screen.width*x;
		// With a 1000-pixel-wide screen and width 0.1, widthC is 100, so the up zone spans y 200
		// to 300 and the down zone y 0 to 100, measured from the bottom edge as touch positions
		// are.
		yC = Screen.height - widthC*3;
		rUp = new Rect(xC, Screen.height-(yC + widthC), widthC, widthC);
		rDown = new Rect(xC, Screen.height-(yC + widthC*3), widthC, widthC);
	}
	
	// Update is called once per frame
	void Update () {
		input = 0;
		if (Time.timeScale != 0)
			foreach (Touch touch in Input.touches) {
				if (Contains(touch.position, rUp)) {
					input = 1;
				} else if (Contains(touch.position, rDown)) {
					input = -1;
				}
			}
	}

	bool Contains(Vector2 v, Rect r) {
		return (v.x > r.x) && (v.x < (r.x + r.width)) && (v.y > r.y) && (v.y < (r.y + r.height));
	}
	
	void OnGUI() {
		if (Time.timeScale != 0) {
		}
	}
}
