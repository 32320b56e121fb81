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

    public float speed = 2f;

    /// <summary>
    /// Swings 2 units either side of its placed position along moveDir, linearly, forever.
    /// </summary>
    void Start ()
    {
        var targetPos = transform.position;
        // These defaults are the x case; the switch sets the chosen axis.
        float oParamOneValue = transform.position.x - 2f;
        float oParamTwoValue = transform.position.x + 2f;

        switch (moveDir)
        {
            case MoveDir.x:
                oParamOneValue = transform.position.x - 2f;
                oParamTwoValue = transform.position.x + 2f;
                targetPos.x = oParamOneValue;
                break;
            case MoveDir.y:
                oParamOneValue = transform.position.y - 2f;
                oParamTwoValue = transform.position.y + 2f;
                targetPos.y = oParamOneValue;
                break;
            case MoveDir.z:
                oParamOneValue = transform.position.z - 2f;
                oParamTwoValue = transform.position.z + 2f;
                targetPos.z = oParamOneValue;
                break;
        }
        // Starts at the low end so the yoyo covers 4 units. For example, x = 10 swings between 8
        // and 12.
        transform.position = targetPos;

        switch (moveDir)
        {
            case MoveDir.x:
                // speed is seconds per one-way pass, not units per second, so a larger value means
                // slower.
                transform.DOMoveX(oParamTwoValue, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case MoveDir.y:
                transform.DOMoveY(oParamTwoValue, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case MoveDir.z:
                transform.DOMoveZ(oParamTwoValue, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
        }

	}
}
