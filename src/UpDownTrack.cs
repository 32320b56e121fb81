/*
 * Bobs the object 1 unit above and below its start forever, first jumping to the low end; each
 * one-way trip takes speed seconds.
 */
using UnityEngine;
using DG.Tweening;

public class UpDownTrack : MonoBehaviour
{
    public float speed = 2f;

    void Start()
    {
        var targetPos = transform.position;
        float lowEnd = transform.position.y - 1f;
        float highEnd = transform.position.y + 1f;
        targetPos.y = lowEnd;
        transform.position = targetPos;

        transform.DOMoveY(highEnd, speed).SetLoops(-1, LoopType.Yoyo);
        
    }
}
