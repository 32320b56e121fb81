/*
 * Turns the first touch inside an input region into a horizontal joystick value each frame. Start
 * converts the anchor fractions of two RectTransforms into screen-pixel rectangles. Update tests
 * touches against one of them, moves the stick within a square area and writes the result to
 * input.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {
	//-----------------------------
	private RectTransform canvasRect;
	public RectTransform inputRT;
	public RectTransform area;
	public RectTransform stick;
	private Vector2 inputPos;
	public Vector2 input;
	private Vector2 stickPos;
	private Rect areaRect;
	private Rect inputRect;
	private float areaSize = 300.0f;
	//-----------------------------
	void Start(){
		canvasRect = transform.root.GetComponent<RectTransform>();
		areaRect.x = area.anchorMin.x * Screen.width;
		areaRect.y = area.anchorMin.y * Screen.height;
		areaSize = (area.anchorMax.x - area.anchorMin.x) * Screen.width;
		Vector2 v2 = area.anchorMax;
		// Moves the top anchor so the area's pixel height equals its pixel width, making it
		// square; areaRect then uses that one size for both sides.
		v2.y = area.anchorMin.y + (areaSize / Screen.height);
		area.anchorMax = v2;
		area.anchoredPosition = Vector3.zero;
		areaRect.height = areaRect.width = areaSize;
		//-----------------------------
		inputRect.x = inputRT.anchorMin.x * Screen.width;
		inputRect.y = inputRT.anchorMin.y * Screen.height;
		v2 = inputRT.anchorMax;
		v2.y = inputRT.anchorMin.y + ((inputRT.anchorMax.y - inputRT.anchorMin.y) * Screen.height / Screen.height);
		inputRT.anchorMax = v2;
		inputRT.anchoredPosition = Vector3.zero;
		inputRect.width = (inputRT.anchorMax.x - inputRT.anchorMin.x) * Screen.width;
		inputRect.height = (inputRT.anchorMax.y - inputRT.anchorMin.y) * Screen.height;
	}
	//-----------------------------
	void Update () {
		//---------------- input pos calculation
		inputPos.x = areaRect.x + areaSize / 2.0f;
		for (int i = 0; i < Input.touches.Length; i++) {
			Vector2 tp = Input.touches[i].position;
			if (Contains(tp, inputRect)) {
				inputPos = tp;
				break;
			}
		}
		// Y is pinned to the center, so only horizontal movement counts and input.y always ends at
		// 0.
		inputPos.y = areaRect.y + areaSize / 2.0f;
		
		
		//---------------- stick pos calculation
		stickPos.x = inputPos.x / canvasRect.localScale.x;
		stickPos.x = Mathf.Clamp(stickPos.x, areaRect.x / canvasRect.localScale.x, (areaRect.x + areaSize) / canvasRect.localScale.x);
		stickPos.y = (areaRect.y + areaSize / 2.0f) / canvasRect.localScale.y;
		stick.anchoredPosition = stickPos;
		
		
		//---------------- calculation input
		Vector2 itr;
		itr.x = inputPos.x - areaRect.x;
		itr.y = inputPos.y - areaRect.y;
		input.x = itr.x / areaSize;
		input.y = itr.y / areaSize;
        // Maps 0..1 across the area to -1..1, e.g. area x 100, size 300, touch at 325: 225/300 =
        // 0.75, (0.75-0.5)*2 = 0.5.
        input.x = Mathf.Clamp((input.x - 0.5f) * 2.0f, -1.0f, 1.0f);
        input.y = Mathf.Clamp((input.y - 0.5f) * 2.0f, -1.0f, 1.0f);
	}
	//------------------------------
	bool Contains(Vector2 v, Rect r){
		// Strict comparisons, so a touch exactly on an edge counts as outside.
		return v.x > r.x && v.x < r.x + r.width && v.y > r.y && v.y < r.y + r.height;
	}
	//------------------------------
}
