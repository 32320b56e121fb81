/*
 * On Awake, optionally zeroes both RectTransform offsets so the rect fits its anchors, then
 * deactivates the object when disable is set.
 */
using UnityEngine;

public class UIStartHelper : MonoBehaviour {

	public bool resetPosition = true;
	public bool disable = true;

	void Awake() {
		if (resetPosition) {
			((RectTransform)transform).offsetMin = ((RectTransform)transform).offsetMax = new Vector2(0, 0);
		}
		gameObject.SetActive(!disable);
	}
}
