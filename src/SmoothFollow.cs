/*
 * Keeps the camera a set distance behind and height above a target, easing its yaw and height
 * toward the target's each frame and always looking at it. The SetTarget overloads switch targets,
 * optionally by index into targets, and InstantLookAt snaps to the target without easing.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow C#")]

public class SmoothFollow : MonoBehaviour {

    public Transform target;
    public Transform[] targets;
    public bool unparentAtStart;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    // Use this for initialization
    void Start() {
        if (unparentAtStart) {
            transform.parent = null;
        }
    }

    void LateUpdate() {
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // The lerp factor is damping times deltaTime, so rotationDamping 3 at 0.02 s covers 6
        // percent of the remaining angle per frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(target);
    }

    public void InstantLookAt(Transform t) {
		target = t;
		float hD = heightDamping;
		float rD = rotationDamping;
		// 500 * deltaTime reaches 1 for any frame longer than 0.002 s, and the lerps clamp at 1,
		// so this call lands exactly on the wanted pose.
		heightDamping = rotationDamping = 500f;
		LateUpdate ();
		heightDamping = hD;
		rotationDamping = rD;
    }

	public void SetTarget (Transform t) {
		target = t;
	}

	public void SetTarget (int i, float d, float h) {
		// Out-of-range indices are ignored, and with no previous target the camera snaps instead
		// of easing in.
		if (i < targets.Length && i >= 0) {
			if (target == null) {
				InstantLookAt (targets [i]);
			}
			target = targets [i];
			distance = d;
			height = h;
		}
	}

	/// <summary>
	/// Camera targets by name: Locked is the main menu's target 0, Positioning the game mode view.
	/// </summary>
	public enum CameraState { Locked = 0, Positioning = 2 }

	public void SetTarget (CameraState s, float d, float h) {
		SetTarget ((int)s, d, h);
	}

	public void SetTarget (Transform t, float d, float h) {
		target = t;
		distance = d;
		height = h;
	}
}
