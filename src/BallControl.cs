using UnityEngine;

/// <summary>
/// Shoots the resting ball on "Click" along the camera's level forward with Ball.hitPower, and
/// reports the shot, the stop and the hole to the game object. A ball that falls off the course
/// calls Ball.BallHasFallen and is put back where it last rested.
/// </summary>
public class BallControl : MonoBehaviour
{
	public float fallHeight = -5f;
	public float stopSpeed = 0.1f;

	Rigidbody rb;
	Vector3 restPosition;
	bool moving;
	bool holed;

	void Start()
	{
		rb = GetComponent<Rigidbody>();
		restPosition = transform.position;
	}

	void Click()
	{
		if (moving || holed || Camera.main == null)
			return;

		Vector3 dir = Camera.main.transform.forward;
		dir.y = 0;
		rb.AddForce(dir.normalized * GetComponent<Ball>().hitPower, ForceMode.Impulse);
		moving = true;
		GetComponent<BallPowerups>().OnBallHit();
		Report("BallShot");
	}

	void FixedUpdate()
	{
		// A resting ball falls too when the track under it drops away.
		if (holed || (!moving && transform.position.y >= fallHeight))
			return;

		if (transform.position.y < fallHeight)
		{
			GetComponent<Ball>().BallHasFallen();
			transform.position = restPosition;
			Stop();
		}
		else if (rb.velocity.magnitude < stopSpeed)
		{
			Stop();
		}
	}

	void Stop()
	{
		rb.velocity = Vector3.zero;
		moving = false;
		restPosition = transform.position;
		GetComponent<BallPowerups>().OnBallStop();
		Report("BallStopped");
	}

	void OnTriggerEnter(Collider other)
	{
		if (holed || other.GetComponent<TransparentHole>() == null)
			return;

		holed = true;
		moving = false;
		rb.velocity = Vector3.zero;
		Report("BallHoled");
	}

	void Report(string message)
	{
		if (GameManager.I != null)
		{
			GameManager.I.gameObject.SendMessage(message);
		}
	}
}
