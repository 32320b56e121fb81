/*
 * Moves two cubes endlessly to and fro by the same relative offset, once through the transform
 * shortcut and once through a generic getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {

    public Transform cubeA;
    public Transform cubeB;
    // Use this for initialization
    void Start ()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        cubeA.DOMove(new Vector3(-2f, 2f, 0f), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        DOTween.To(()=> cubeB.position, x => cubeB.position = x, new Vector3(-2f, 2f, 0f), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
	}

}
