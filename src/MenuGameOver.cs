/*
 * Game-over overlay hook. Each OnGUI pass draws the base menu and stops while the ad control panel
 * is active; otherwise it resets the shared skin's label and button font sizes to fontSize times
 * the screen width.
 */
using UnityEngine;

public class MenuGameOver : Menu
{
    public override void OnGUI()
    {
        base.OnGUI();

        if (UnityAdsControl.Instance.UIControl.activeSelf)
        {
            return;
        }

        GUI.skin.button.fontSize = (int)(0.04f * Screen.width);
        GUI.skin.label.fontSize = (int)(0.07f * Screen.width);

        float x = relWidth * 2;
        float y = (relHeight * 1);

        Rect left = new Rect(x, y, (relWidth * 6), (relHeight * 1.5f));

        GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
        GUI.skin.button.fontSize = (int)(fontSize * Screen.width);

        left.y = relHeight * 3;
        left.x = relWidth * 3;
        left.width = buttonWidth;
        left.height = buttonHeight;
        left.x = relWidth * 5;


        left.x = (relWidth * 4);
        left.y += buttonSpacing * 2;
    }
}
