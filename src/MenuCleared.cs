/*
 * Drives the level-cleared screen. Start picks the regular or final-level completion panel and
 * hides Next on the last level. SetStars fills the star images, keeps the best score per level in
 * PlayerPrefs and shows the credit reward. The button handlers reload the level, advance to the
 * next one or open the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCleared : Menu
{
    int gameMode;

    private static MenuCleared _I;
    /// <summary>
    /// Looked up with FindObjectOfType on first use and cached. The search repeats while the cache
    /// compares equal to null, which includes a destroyed object.
    /// </summary>
    public static MenuCleared I
    {
        get {
            if (_I == null) {
                _I = FindObjectOfType<MenuCleared>();

            }
            return _I;
        }
    }

    public Sprite star;
    public Sprite starEmpty;

    public Image[] stars;

    public Text reward;
    /// <summary>The credits of the last clear shown, which a double-credits video pays once more.</summary>
    [HideInInspector]
    public int earnedCredits;


    public GameObject btnNext;


    public GameObject uiCompletionDefault;
    public GameObject uiGameCompletion;

    public override void Start()
    {
        base.Start();
        btnNext.SetActive(Application.loadedLevelName != MiniGolfConstants.LAST_LEVEL_NAME);

        if (Application.loadedLevelName != MiniGolfConstants.LAST_LEVEL_NAME)
        {
            uiCompletionDefault.SetActive(true);
            uiGameCompletion.SetActive(false);
            
        }
        else
        {
            uiCompletionDefault.SetActive(false);
            uiGameCompletion.SetActive(true);
        }
    }


    /// <summary>
    /// Images with an index below s get the full sprite, so s = 2 over three images gives full,
    /// full, empty. The stored score is s * 5 and only replaces a lower one: with 10 stored, s = 3
    /// saves 15 and s = 1 keeps 10.
    /// </summary>
    public void SetStars(int s)
    {

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].sprite = i < s ? star : starEmpty;
        }
        gameMode = PlayerPrefs.GetInt("GAME_MODE", 0);

        Debug.Log("Trying to save. with gamemode " + gameMode);
        int scorePar = PlayerPrefs.GetInt("challenge_mode_score_" + Application.loadedLevel, 0);
        int newScorePar = s * 5;

        Debug.Log("saving new score.");
        if (newScorePar > scorePar)
        {
            Debug.Log("Saved!");
            PlayerPrefs.SetInt("challenge_mode_score_" + Application.loadedLevel, newScorePar);
        }

        // Kept for a later double-credits payout; this method only shows the amount and adds it to
        // no balance.
        earnedCredits = s * 5;
        reward.text = "+" + (s * 5) + " CREDITS";

    }

    /// <summary>
    /// Each frame ends with the shared skin's labels black and the label and button fonts sized
    /// fontSize times the screen width.
    /// </summary>
    public override void OnGUI()
    {
        base.OnGUI();
        string info;

        float x = relWidth * 4;
        float y = relHeight * 2.5f;
        Rect grid = new Rect(x, y, buttonWidth, buttonHeight);

        grid.y = relHeight * 4;
        if (Application.loadedLevelName != MiniGolfConstants.LAST_LEVEL_NAME)
        {

            grid.x += grid.width;
            grid.x = relWidth * 4;
            grid.y += buttonSpacing;

            info = "Cleared Level " + Application.loadedLevel;
        }
        else
            info = "Cleared All Levels";

        GUI.skin.label.fontSize = (int)(0.05f * Screen.width);
        gS.label.normal.textColor = Color.yellow;

        gS.label.normal.textColor = Color.black;
        GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
        GUI.skin.button.fontSize = (int)(fontSize * Screen.width);



    }

    public void NextLevel()
    {
        // Relies on the next level being the next build index; Start hides this button on the last
        // level, so it is not offered there.
        Loading_Manager.instance.Load_Level(Application.loadedLevel + 1, 1f, "Start next level", true);
    }

    public void RestartLevel()
    {
        Loading_Manager.instance.Load_Level(Application.loadedLevel, 1f, "Start level", true);
    }

    public void Leaderboard()
    {
        // Without a login, it logs in with the shots used and the level index instead of showing
        // the board.
        if (PlayServices.I.loggedIn)
        {
            PlayServices.I.ShowLeaderboard(Application.loadedLevel);
        }
        else
        {
            PlayServices.I.Login(GameManager.I.usedShots, Application.loadedLevel);
        }
    }
}
