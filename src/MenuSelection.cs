/*
 * Store screen state. Start shows the store panel, caches the Selector and moves the follow
 * camera; OnEnable and OnDisable move the camera to and from the store view, and OnDestroy hides
 * the panel. Selection draws Unlock or Select for the current item, plus left and right arrows,
 * and passes the actions to Selector and StoreManager.
 */
using UnityEngine;

public class MenuSelection : Menu
{
    Texture2D leftButton;
    Texture2D rightButton;

    Selector selector;

    int credits;
    
    public override void Start()
    {
        base.Start();
        Time.timeScale = 1;
        leftButton = Resources.Load("LeftButton", typeof(Texture2D)) as Texture2D;
        rightButton = Resources.Load("RightButton", typeof(Texture2D)) as Texture2D;

        // The credit balance as stored, or 0 when the key is missing.
        credits = PlayerPrefs.GetInt("Credits");
       
        selector = Selector.instance;
        UIStore.I.pnlStore.SetActive(true);
        Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(1, 1F, 0.5f);
    }

    private void OnEnable()
    {
        Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(1, 1F, 0.5f);
    }

    private void OnDisable()
    {
        // Camera.main is null when no enabled camera tagged MainCamera exists, and the component
        // may be missing, so both are checked before the locked view is restored.
        if (Camera.main != null)
        {
            if (Camera.main.gameObject.GetComponent<SmoothFollow>() != null)
                Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(SmoothFollow.CameraState.Locked, 20, 3);
        }
    }

    void OnDestroy()
    {
        // Checked because UIStore.I can be null at this point.
        if (UIStore.I != null)
            UIStore.I.pnlStore.SetActive(false);
    }

    /// <summary>
    /// An empty override, so the base menu's OnGUI drawing does not run on this screen.
    /// </summary>
    public override void OnGUI()
    {
    }

    private void Selection()
    {
        // Nothing is drawn while the ad control panel, or the powerups panel checked below, is
        // open.
        if (UnityAdsControl.Instance.UIControl.activeSelf)
        {
            return;
        }

        Rect grid = new Rect(relWidth, (relHeight * 0.25f), relWidth * 4, (relHeight * 1));
        grid.x = (relWidth * 3);
        grid.x = (relWidth * 4);
        grid.y = (relHeight * 7);
        grid.width = buttonWidth;
        grid.height = buttonHeight;

        grid.x = 0;
        grid.y = (relHeight * 8.5f);
        grid.width = buttonWidth;
        grid.height = buttonHeight;


        if (UIStore.I.pnlPowerups.activeSelf)
            return;

        if (selector.IsCurrentSelectionLocked())
        {
            grid.y = (relHeight * 8);
            grid.x = (relWidth * 4);

            GUI.DrawTexture(grid, button);
            OutlinedText(grid, "Unlock");
            // Sets the ad prompt text each frame, so the confirmation asks about unlocking this
            // ball.
            UnityAdsControl.Instance.textbox.text = "Unlock this ball by playing a video ad?";
            if (GUI.Button(grid, string.Empty))
            {
                StoreManager.Instance.InitiateUnlock(selector.currentSelection);
            }

            
        }
        else
        {
            grid.x = (relWidth * 4);
            grid.y = (relHeight * 8);

        

            GUI.DrawTexture(grid, button);

            string state;

            // When the current item is already the set one, the button reads Selected and is
            // disabled; enabled is reset after the button either way.
            if (selector.setObject == selector.currentSelection)
            {
                state = "Selected";
                GUI.enabled = false;
            }
            else
            {
                state = "Select";
            }

            DrawOutline(grid, state);
            if (GUI.Button(grid, state))
            {
                selector.SetSelection();


            }
            GUI.enabled = true;
        }


        grid = new Rect(relWidth, (relHeight * 5), relWidth * 0.75f, (relWidth * 0.75f));
        GUI.DrawTexture(grid, leftButton);
        if (GUI.Button(grid, string.Empty))
        {
            selector.Switch(-1);
        }


        grid.x = (relWidth * 8);
        GUI.DrawTexture(grid, rightButton);
        if (GUI.Button(grid, string.Empty))
        {
            selector.Switch(1);
        }
    }
}
