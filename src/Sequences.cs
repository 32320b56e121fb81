/*
 * Loops a yoyo sequence four times: rise while turning, then squash, while a relative 4-unit X
 * move spans the whole 2 s.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour 
{
    public Transform target;

    void Start()
    {
        Sequence mSequence = DOTween.Sequence();
        mSequence.Append(target.DOMoveY(2f, 1f));
        mSequence.Join(target.DORotate(new Vector3(0f, 135f, 0f), 1f));
        mSequence.Append(target.DOScaleY(0.2f, 1f));
        mSequence.Insert(0f, target.DOMoveX(4f, mSequence.Duration()).SetRelative());
        mSequence.SetLoops(4, LoopType.Yoyo);
    }

}
