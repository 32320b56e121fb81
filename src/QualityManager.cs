/*
 * Turns off this object's light shadows when the saved shadow setting is 0; with no saved value,
 * the shadows stay as configured.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour 
{
    Light mLight;

    bool showShadows = true;


    // Use this for initialization
    void Start ()
    {
        mLight = GetComponent<Light>();
        int shadows = PlayerPrefs.GetInt(MiniGolfConstants.SHOW_SHADOWS, 1);
        if (shadows == 0)
            showShadows = false;

        setupLights();
	}

    private void setupLights()
    {
        // Only ever disables shadows; a setting of 1 leaves the light untouched.
        if (!showShadows)
        {
            if (mLight != null)
            {
                mLight.shadows = LightShadows.None;
            }
        }
    }
}
