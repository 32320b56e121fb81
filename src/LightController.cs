using UnityEngine;

/// <summary>
/// Applies the saved shadow setting to every light in the scene, as QualityManager does for its own
/// light.
/// </summary>
public class LightController : MonoBehaviour
{
	public void initLights()
	{
		// A missing key counts as 1, so shadows stay on unless the setting was saved as 0.
		if (PlayerPrefs.GetInt(MiniGolfConstants.SHOW_SHADOWS, 1) == 0)
		{
			foreach (Light l in FindObjectsOfType<Light>())
			{
				l.shadows = LightShadows.None;
			}
		}
	}
}
