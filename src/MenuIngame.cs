/*
 * Draws a reload button in the top-right corner each frame and reloads the current level when it
 * is pressed. Drawing is skipped while a level load or an ad is in progress.
 */
using UnityEngine;

public class MenuIngame : Menu
{

    Texture2D reloadTex;
    public int shotsLeft;

    public override void Start()
    {
        base.Start();
        reloadTex = Resources.Load("Reload", typeof(Texture2D)) as Texture2D;
    }

    public override void OnGUI()
    {
        if (Loading_Manager.instance.inProcess || UnityAdsControl.Instance.InProcess)
            return;

        base.OnGUI();

        float w = relWidth * 1.50f;


        // A square half of w on each side, placed w + 40 pixels left of the right edge and 10
        // pixels from the top.
        Rect left = new Rect((Screen.width - w)-40, 10, w * 0.50f, w * 0.50f);

        GUI.DrawTexture(left, reloadTex);
        if (GUI.Button(left, string.Empty))
        {
            Loading_Manager.instance.Load_Level(Application.loadedLevel, 1f, "Retry", true);
        }
    }

    public void SetShotsLeft(int i)
    {
        shotsLeft = i;
    }
}
