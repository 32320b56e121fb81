using UnityEngine;

/// <summary>
/// Counts the touches that are now on its screen area, the rectangle its anchors span.
/// </summary>
public class JoystickCS : MonoBehaviour
{
	public RectTransform area;
	public int tapCount;

	void Update()
	{
		RectTransform r = area != null ? area : (RectTransform)transform;
		Rect rect = new Rect(r.anchorMin.x * Screen.width, r.anchorMin.y * Screen.height,
			(r.anchorMax.x - r.anchorMin.x) * Screen.width, (r.anchorMax.y - r.anchorMin.y) * Screen.height);

		tapCount = 0;
		foreach (Touch touch in Input.touches)
		{
			if (rect.Contains(touch.position))
			{
				tapCount++;
			}
		}
	}
}
