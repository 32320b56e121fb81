/*
 * Measures the frame rate until a low rate has been recorded in PlayerPrefs. Start skips the
 * measurement when HAS_VALIDATED_FPS is already 1. Each pass counts frames over a real-time
 * interval. The first reading below 30 does several things: it stores the validated flag, sets
 * SHOW_SHADOWS to 0 and calls initLights on a LightController on the same object, if one exists.
 * The loop keeps sampling after that.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MobileUtilsScript : MonoBehaviour
{
    private int FramesPerSec;
    private string fps;

    private bool hasValidatedFrameRate;

    private LightController mLightController;

    private float frequency = 1f; // How often the frame rate is checked
    private int fpsValue = 60;

    private void Start()
    {
        mLightController = GetComponent<LightController>();
        if (PlayerPrefs.GetInt(MiniGolfConstants.HAS_VALIDATED_FPS, 0) == 1)
        {
            hasValidatedFrameRate = true;
        }

        if (!hasValidatedFrameRate)
        {
            StartCoroutine(FPS());
        }
    }

    private IEnumerator FPS()
    {
        for (; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // The reading is frames divided by real elapsed seconds, so 45 frames over 1.5 seconds
            // rounds to 45 / 1.5 = 30.
            fpsValue = Mathf.RoundToInt(frameCount / timeSpan);
            fps = string.Format("FPS: {0}", fpsValue);
            if (fpsValue < 30 && !hasValidatedFrameRate)
            {
                hasValidatedFrameRate = true;
                PlayerPrefs.SetInt(MiniGolfConstants.HAS_VALIDATED_FPS, 1);
                PlayerPrefs.SetInt(MiniGolfConstants.SHOW_SHADOWS, 0);
                Debug.Log("This is last called.");
                if (mLightController != null)
                {
                    mLightController.initLights();
                }
            }
        }
    }
}
