/*
 * Moves the object back and forth along one chosen world axis, 2 units to either side of its
 * start, at constant speed forever.
 */
using UnityEngine;
using DG.Tweening;

public class LeftRightTrack : MonoBehaviour
{
    public enum MoveDir
    {
        x,
        y,
        z
    }

    public MoveDir moveDir;

    /// <summary>
    /// Seconds for each one-way trip across the 4-unit span, not a velocity.
    /// </summary>
    public float speed = 2f;

    void Start ()
    {
        var targetPos = transform.position;
        // Defaults for x; every enum case sets them again below.
        float lowEnd = transform.position.x - 2f;
        float highEnd = transform.position.x + 2f;

        switch (moveDir)
        {
            case MoveDir.x:
                lowEnd = transform.position.x - 2f;
                highEnd = transform.position.x + 2f;
                targetPos.x = lowEnd;
                break;
            case MoveDir.y:
                lowEnd = transform.position.y - 2f;
                highEnd = transform.position.y + 2f;
                targetPos.y = lowEnd;
                break;
            case MoveDir.z:
                lowEnd = transform.position.z - 2f;
                highEnd = transform.position.z + 2f;
                targetPos.z = lowEnd;
                break;
        }
        // Jumps to the low end first so the loop runs from low to high; for example, a start x of
        // 5 gives a yoyo between 3 and 7.
        transform.position = targetPos;

        switch (moveDir)
        {
            case MoveDir.x:
                // A loop count of -1 repeats forever, reversing direction each time.
                transform.DOMoveX(highEnd, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case MoveDir.y:
                transform.DOMoveY(highEnd, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case MoveDir.z:
                transform.DOMoveZ(highEnd, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
        }

	}
}
