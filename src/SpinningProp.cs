/*
 * Spins the object by rotateTarget degrees about its local axes every second, forever.
 */
using UnityEngine;
using DG.Tweening;

public class SpinningProp : MonoBehaviour
{
    public Vector3 rotateTarget;

    void Start () 
    {
        gameObject.transform.DORotate(rotateTarget, 1f, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Restart);
	}

}
