/*
 * Drops a track piece 4 units one second after a ball enters its trigger, and snaps it back to its
 * start position whenever the ball falls.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FallingTrack : MonoBehaviour
{
    public GameObject parentGO;
    public float _fallDelay = 1f;

    /// <summary>
    /// Stops further triggers from queuing drops until the current delay and the drop have both
    /// run.
    /// </summary>
    private bool fallingDelayHasStarted;
    private Tweener fallingTween;
    private Vector3 origParentPosition;

    void Awake()
    {
        Ball.onBallHasFallen += resetTrack;
    }

    void OnDestroy()
    {
        Ball.onBallHasFallen -= resetTrack;
    }

    private void resetTrack()
    {
        if (fallingTween != null)
        {
            // Completing the tween first keeps it from moving the piece again after the position
            // is reset.
            fallingTween.Complete();
        }
        parentGO.transform.position = origParentPosition;
    }

    void Start ()
    {
        origParentPosition = parentGO.transform.position;
	}
	

    void OnTriggerEnter(Collider other)
    {
        if (other.name.ToLower().Contains("ball") && parentGO != null && !fallingDelayHasStarted)
        {
            fallingDelayHasStarted = true;
            StartCoroutine(fallDelay());
        }
    }

    private IEnumerator fallDelay()
    {
        yield return new WaitForSeconds(_fallDelay);

        // The target is measured after the delay, so the drop is always 4 below the current
        // height.
        float targetY = parentGO.transform.position.y - 4f;
        fallingTween = parentGO.transform.DOMoveY(targetY, 1f);
        yield return new WaitForSeconds(1f);
        fallingDelayHasStarted = false;
    }
}
