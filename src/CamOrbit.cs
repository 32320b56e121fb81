using UnityEngine;

/// <summary>
/// Keeps the play camera behind the ball and turns it around the ball by the camera joystick.
/// </summary>
public class CamOrbit : MonoBehaviour
{
	public float distance = 4f;
	public float height = 2f;
	public float turnSpeed = 90f;

	float yaw;
	float deltaX;
	Transform ball;

	void Start()
	{
		yaw = transform.eulerAngles.y;
	}

	public void SetDeltaMouseX(float x)
	{
		deltaX = x;
	}

	void LateUpdate()
	{
		if (ball == null)
		{
			GameObject g = GameObject.FindWithTag("ball");
			if (g == null)
				return;
			ball = g.transform;
		}

		yaw += deltaX * turnSpeed * Time.deltaTime;
		transform.position = ball.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance + Vector3.up * height;
		transform.LookAt(ball.position);
	}
}
