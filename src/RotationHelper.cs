/*
 * Spins the object about its local x axis without end at constant speed, adding rotation degrees
 * every duration seconds; a loop count of -1 repeats forever.
 */
using UnityEngine;
using DG.Tweening;

public class RotationHelper : MonoBehaviour {

	public float duration;
	public int rotation;

	// Use this for initialization
	void Start () {
		transform.DORotate(new Vector3(rotation,0,0), duration, RotateMode.LocalAxisAdd)
            .SetEase(Ease.Linear)
            .SetLoops(-1);
	}
}
