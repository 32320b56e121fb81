/*
 * Lets the arrow keys scrub a paused splineMove tween forward and back by setting its position
 * directly. It drives the Animator's "Speed" parameter while the model moves, and turns the model
 * round in LateUpdate when going backward.
 */
using UnityEngine;
using DG.Tweening;

public class PathInputDemo : MonoBehaviour {

	public float progress;
	SWS.splineMove move;
	Animator animator;
	public float speedMultiplier = 10;

	void Start () 
	{
		animator = GetComponent<Animator>();
		move = GetComponent<SWS.splineMove>();
		move.StartMove();
		move.Pause(0);
		progress = 0;
	}
	
	void Update ()
	{
		// progress is measured in tween time and kept within 0 to duration; with speedMultiplier
		// 10, mult is 0.1, so each second a key is held moves 10 × 0.1 = 1 second along the tween.
		float mult = speedMultiplier / 100;
		float duration = move.tween.Duration(true);
		
		// move forward/backward
		if (Input.GetKey("right")) 
		{
            progress += Time.deltaTime * 10 * mult;
            progress = Mathf.Clamp(progress, 0, duration);
			move.tween.fullPosition = progress;
        }
		if (Input.GetKey("left"))
		{
            progress -= Time.deltaTime * 10 * mult;
            progress = Mathf.Clamp(progress, 0, duration);
			move.tween.fullPosition = progress;
        }
		
		// Animation
		if((Input.GetKey("right") || Input.GetKey("left")) && progress != 0 && progress != duration)
		{	animator.SetFloat("Speed", move.speed);	}
		else 
		{	animator.SetFloat("Speed", 0);	}
		
	}
	

	void LateUpdate()
	{
		// rotate model, because rotation of path rotates model while moving backward
		if (Input.GetKey("left"))
		{
			// This runs after Update, so the 180 degree turn about y lands on top of the rotation
			// the tween set this frame.
			Vector3 newLook = transform.localEulerAngles;
			newLook.y += 180;
			transform.localEulerAngles = newLook;
		}
	}
}
