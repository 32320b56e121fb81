/*
 * Prints the canvas scale factor once, then keeps pointer at the mouse position divided by 1.25.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Test : MonoBehaviour{

	public RectTransform pointer;

	void Start () {
		print (GetComponent<CanvasScaler> ().scaleFactor);
	}

	void Update () {
		pointer.anchoredPosition = Input.mousePosition / 1.25f;
	}
}
