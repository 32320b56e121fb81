/*
 * Main menu drawn with immediate-mode GUI, switching between the title screen and a credits screen
 * through showCredit. Start unpauses time, locks the follow camera and can hand over at once to
 * the store. The Store button also hands over, by destroying this component and adding
 * MenuSelection. Cross-promotion is hidden on the credits screen and shown otherwise.
 */
using UnityEngine;

public class MenuMain : Menu
{
    #region SINGLETON PATTERN
    private static MenuMain _I;
    /// <summary>
    /// Found with FindObjectOfType on first use and cached; the search repeats while the cache
    /// compares equal to null.
    /// </summary>
    public static MenuMain I
    {
        get
        {
            if (_I == null)
            {
                _I = FindObjectOfType<MenuMain>();

            }
            return _I;
        }
    }
    #endregion

    private bool showCredit = false;
    private Texture2D credit;

    private CrossPromoOldGUI crossPromo;

    public override void Start()
    {
        base.Start();
        Time.timeScale = 1;
        credit = Resources.Load("Credit", typeof(Texture2D)) as Texture2D;
        crossPromo = CrossPromoOldGUI.instance;
        crossPromo.hide = false;
        Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(SmoothFollow.CameraState.Locked, 20, 3);

        // A set util.loadStore flag opens the store instead of this menu, and clearing it makes it
        // apply once. Destroy takes effect only at the end of the frame, so the AddComponent after
        // it still runs.
        if (util.loadStore)
        {
            util.loadStore = false;
            Destroy(this);
            gameObject.AddComponent <MenuSelection>();
        }
    }

    public override void OnGUI()
    {
        if (UISettings.I.pnl.activeSelf)
            return;

        base.OnGUI();

        #region INITIAL SCREEN W/ LOGO

        if (!showCredit)
        {
            // full size logo
            GUI.DrawTexture(new Rect(relWidth * 2f,
                                     relHeight * 1, 
                                     relWidth * 6, relWidth * 1.49f), logo);

            // display credits
            GUI.skin.label.fontSize = (int)(0.022f * Screen.width);
            GUI.skin.button.fontSize = (int)(0.022f * Screen.width);

            // A half-size button in the bottom-right corner.
            Rect credits = new Rect(Screen.width - (buttonWidth / 2), Screen.height - buttonHeight / 2, buttonWidth / 2, buttonHeight / 2);

            GUI.DrawTexture(credits, button);
            DrawOutline(credits, "Credit");
            // Opening the credits also hides the cross-promotion; Back reverses both.
            if (GUI.Button(credits, "Credit"))
            {
                showCredit = true;
                crossPromo.hide = true;
            }

            #region Draw Middle Buttons

            GUI.skin.label.normal.textColor = Color.black;

            // Resets the fonts from the smaller credit size before the middle buttons are drawn.
            GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
            GUI.skin.button.fontSize = (int)(fontSize * Screen.width);

            float x = relWidth * 3;
            float y = relHeight * 4;
            Rect grid = new Rect(x, y, buttonWidth, buttonHeight);
            // PlayButton, MoreGamesButton and QuitButton are inherited helpers; each row steps
            // down by buttonSpacing.
            PlayButton(grid);

            grid.y += buttonSpacing;
            GUI.DrawTexture(grid, button);
            DrawOutline(grid, "Store");
            if (GUI.Button(grid, "Store"))
            {
                Destroy(this);
                gameObject.AddComponent<MenuSelection>();
            }

            grid.y += buttonSpacing;
            // Display more games
            MoreGamesButton(grid);

            grid.y += buttonSpacing;
            // display quit button

            QuitButton(grid);

            #endregion

            DrawFreeGame(new Rect(relWidth * 0.5f, relHeight * 4.5f, relWidth * 2, relWidth * 2.05f));

            x = relWidth * 6;
            y = relHeight * 4;
            // Second column of buttons, three relWidths to the right of the first.
            grid = new Rect(x, y, buttonWidth, buttonHeight);


            GUI.DrawTexture(grid, button);
            DrawOutline(grid, "Level Editor");

            if (GUI.Button(grid, "Level Editor"))
            {
                Application.LoadLevel("LevelEditorMenu");
            }

            grid.y += buttonSpacing;
            

                GUI.DrawTexture(grid, button);
                DrawOutline(grid, "Leaderboards");

                if (GUI.Button(grid, "Leaderboards"))
                {

                PlayServices.I.ShowLeaderboards(true);

                }
        

            grid.y += buttonSpacing;
         

                GUI.DrawTexture(grid, button);
                DrawOutline(grid, "Achievements");

                if (GUI.Button(grid, "Achievements"))
                {

                PlayServices.I.ShowAchievements(true);
                }
            
        }

        #endregion

        #region CREDITS W/ INFO
        else
        {
            Rect credit = new Rect(relWidth * 2, relHeight, relWidth * 6, (relWidth * 4.19f));

            credit = new Rect(relWidth * 2, relHeight * 1.1f, relWidth * 6, (relHeight));

            // The header is top-aligned, and alignment goes back to middle before the larger
            // buttons. Its text is drawn as an outline first, then in white over it.
            GUI.skin.label.alignment = TextAnchor.UpperCenter;

            DrawOutline(credit, "Music by:");
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(credit, "Music by:");
            GUI.skin.label.normal.textColor = Color.black;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;

            credit = new Rect((relWidth * 2.25f), relHeight * 2.5f, buttonWidth * 2.75f, buttonHeight * 2);

            // Saves the label font size so the smaller credit text does not stay on the shared
            // skin; afterwards both the label and button sizes are set back to it.
            int temp = GUI.skin.label.fontSize;
            GUI.skin.label.fontSize = (int)(0.025f * Screen.width);
            GUI.skin.button.fontSize = (int)(0.025f * Screen.width);

            GUI.DrawTexture(credit, button);
            DrawOutline(credit, "Go Cart - Kevin MacLeod\nwww.incompetech.com");
            // Each credit button opens its web page in the browser through Application.OpenURL.
            if (GUI.Button(credit, "Go Cart - Kevin MacLeod\nwww.incompetech.com"))
            {
                Application.OpenURL("http://incompetech.com");
            }

            credit = new Rect((relWidth * 2.25f), relHeight * 5, buttonWidth * 2.75f, buttonHeight * 2);

            GUI.DrawTexture(credit, button);
            DrawOutline(credit, "Licensed under Creative Commons: \nBy Attribution 3.0");
            if (GUI.Button(credit, "Licensed under Creative Commons: \nBy Attribution 3.0"))
            {
                Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
            }
            
            GUI.skin.label.fontSize = temp;
            GUI.skin.button.fontSize = temp;

            // BACK
            credit = new Rect(relWidth * 4, relHeight * 8, buttonWidth, buttonHeight);

            GUI.DrawTexture(credit, button);
            DrawOutline(credit, "Back");
            if (GUI.Button(credit, "Back"))
            {
                // Returns to the title screen on the next OnGUI pass and shows cross-promotion
                // again.
                showCredit = false;
                crossPromo.hide = false;
            }
        }
        #endregion
    }
}
