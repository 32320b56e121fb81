/*
 * Pressing the configured key starts a coroutine that waits for the frame to finish rendering,
 * then saves a screenshot at double resolution under the data path, named by timestamp.
 */
using UnityEngine;
using System;
using System.Collections;

public class TakeScreenshots : MonoBehaviour
{
	public KeyCode screenshotKey = KeyCode.P;

	public static string ScreenShotName() {
		// The size slots get empty strings, so names read "screen_x_" plus the time.
		return String.Format("{0}/Screenshots/screen_{1}x{2}_{3}.png", 
			Application.dataPath, 
			"",
			"",
			System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	IEnumerator Screenshot()
	{
		yield return new WaitForEndOfFrame();
		string filename = ScreenShotName();
		ScreenCapture.CaptureScreenshot(filename, 2);
		yield return new WaitForSeconds(1f);
	}

	void Update()
    {
		if (Input.GetKeyDown(screenshotKey))
			StartCoroutine(Screenshot());
    }
}
