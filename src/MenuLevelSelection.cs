/*
 * Level picker drawn with immediate-mode GUI. Start loads the textures and reads the per-level
 * star ratings for the current game mode. OnGUI lays out one page of level tiles with lock state,
 * rating and best shots, and Switch pages through them with wrap-around. The page index iL and the
 * stars array are the state these methods share.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuLevelSelection : Menu
{
    public static MenuLevelSelection Instance;

    public int levelsPerPage = 10;
    public bool show = true;

    public Texture2D lockedLevel;
    public Texture2D level;

    public Texture2D leftButton;
    public Texture2D rightButton;
    public Texture2D levelNextButton;
    public Texture2D[] ratings;

    public int[] stars;

    public bool unlockAllLevels;

    public int iL;

    public Text levelsTxt;

  
    public GUISkin skinLevels;

    int gameMode;

    float levelSelectScoreOffset = 1.9f;

    void Awake()
    {
        // Only the first instance to wake becomes Instance; later ones leave it as it is.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        skinLevels = Resources.Load("TP_LevelSelect", typeof(GUISkin)) as GUISkin;
        lockedLevel = Resources.Load("LockedLevel", typeof(Texture2D)) as Texture2D;
        leftButton = Resources.Load("LeftButton", typeof(Texture2D)) as Texture2D;
        rightButton = Resources.Load("RightButton", typeof(Texture2D)) as Texture2D;
        levelNextButton = Resources.Load("LevelNext", typeof(Texture2D)) as Texture2D;
        ratings = new Texture2D[4];
        ratings[0] = Resources.Load("Level0", typeof(Texture2D)) as Texture2D;
        ratings[1] = Resources.Load("Level1", typeof(Texture2D)) as Texture2D;
        ratings[2] = Resources.Load("Level2", typeof(Texture2D)) as Texture2D;
        ratings[3] = Resources.Load("Level3", typeof(Texture2D)) as Texture2D;

        // Must run after ratings is filled, because it bounds the star counts by ratings.Length.
        updateStarsBasedOnGameMode();

        iL = 0;
        Debug.Log("parant: " + gameObject.name);

        // Added at run time by the Play button, so the scene's title text is looked up here.
        if (levelsTxt == null)
            levelsTxt = GameObject.Find("LevelsTxt").GetComponent<Text>();
    }

    public void updateStarsBasedOnGameMode()
    {
        gameMode = PlayerPrefs.GetInt("GAME_MODE", 0);
        int totalLevels = MiniGolfConstants.TOTAL_LEVELS;
        stars = new int[totalLevels];

        // Keys use 1-based level numbers while stars is 0-based, so level 1 reads LevelStars1 into
        // stars[0].
        string levelKey = (gameMode == 0) ? "LevelStars" : "LevelStars2_";

        for (int i = 0; i < stars.Length; i++)
        {
            int starsEarned = PlayerPrefs.GetInt(levelKey + (i + 1), 0);
            stars[i] = Mathf.Clamp(starsEarned, 0, ratings.Length);
        }

    }

    public override void OnGUI()
    {
        base.OnGUI();
        if (!show)
        {
            return;
        }

        GUI.skin = skinLevels;

        GUI.skin.label.fontSize = (int)(0.045f * Screen.width);

     

        // Uses gameMode as last read, because the refresh from PlayerPrefs comes a few lines
        // later.
        string levelKey = (gameMode == 0) ? "level" : "level2";

        // The stored value plus one is the highest playable level, so with no key only level 1 is
        // open.
        int unlocked = PlayerPrefs.GetInt(levelKey) + 1;

        if (unlockAllLevels)
        {
            unlocked = 60;
        }

        gameMode = PlayerPrefs.GetInt("GAME_MODE", 0);
        string levelText = "Level Select " + (gameMode == 0 ? "Challenge Mode\n" : "Classic Mode\n");
        // The title range spans the full page even past the last level: page iL = 2 with 10 per
        // page shows "21 - 30".
        levelsTxt.text = levelText + ((iL * levelsPerPage) + 1) + " - " + ((iL * levelsPerPage) + levelsPerPage);

        int x = (int)(relWidth * 2.7f);
        int y = (int)(relHeight * 2f);

        // Starting position of levels.
        Rect rect = new Rect(x, y, relWidth, relWidth);

        Rect points = new Rect(x, y + relHeight * levelSelectScoreOffset, relWidth, 50);
        GUI.skin.button.fontSize = (int)(0.025f * Screen.width);

        // Exclusive upper bound of the loop, capped at one past the last level. With 25 levels and
        // 10 per page, page 2 gives 26 (tiles 21 to 25) and page 0 gives 11.
        int max = (iL * levelsPerPage) + 1 + levelsPerPage > MiniGolfConstants.TOTAL_LEVELS ? MiniGolfConstants.TOTAL_LEVELS + 1 : (iL * levelsPerPage) + 1 + levelsPerPage;

        GUIStyle style = new GUIStyle();
        style.fontSize = 27;
        style.normal.textColor = Color.white;
 
        style.alignment = TextAnchor.MiddleCenter;
        for (int i = (iL * levelsPerPage) + 1; i < max; i++)
        {
            if (i == 1 || unlocked >= i)
            {
                int widthOfRating = (int)(relHeight * 0.8f);
                int heightOfRating = (int)(widthOfRating * 1.96f);
                int centerPos = (int)(rect.x + relWidth * 0.5f - heightOfRating * 0.5f);


                GUI.DrawTexture(rect, ratings[stars[i - 1]]);

                // Single-digit numbers get a leading zero, so 7 becomes "07".
                if (GUI.Button(rect, (i < 10) ? "0" + i : "" + i))
                {
                    Loading_Manager.instance.Load_Level(i, 1f, "Start level", true);
                }



            }
            else
            {
                GUI.DrawTexture(rect, lockedLevel);
                // A disabled button gives the locked tile its dimmed look and ignores clicks;
                // enabled is reset afterwards so later controls stay active.
                GUI.enabled = false;
                if (GUI.Button(rect, (i < 10) ? "0" + i : "" + i))
                {
                }
                GUI.enabled = true;
            }

            string key = (gameMode == 0) ? MiniGolfConstants.SHOTS_NORMAL_KEY : MiniGolfConstants.SHOTS_CHALLENGE_KEY;
            int shots = PlayerPrefs.GetInt(key + i, 0);
            int par = PlayerPrefs.GetInt(MiniGolfConstants.LEVEL_PARS_KEY + i, 0);

            if (shots > 0)
            {
                // Drawn in black, then in white two pixels higher, for a shadow; shown only once a
                // shot count above 0 has been stored.
                string times = "Shots: " + shots + "\nPar: " + par;
                style.normal.textColor = Color.black;
                GUI.Label(points, times, style);
                points.y = points.y - 2;
                style.normal.textColor = Color.white;
                GUI.Label(points, times, style);
            }

            rect.x += (int)(relWidth * 1.2f);
            points.x = rect.x;

            // Wraps to the next row once x reaches 7 relWidths. Starting at 2.7 with steps of 1.2,
            // positions 2.7, 3.9, 5.1 and 6.3 fit, so a row holds about four tiles.
            if (rect.x >= relWidth * 7)
            {
                rect.x = (int)(relWidth * 2.7f);
                rect.y += relHeight * 2.5f;
                points.x = rect.x;
                points.y = rect.y + relHeight * levelSelectScoreOffset;
            }

        }
        // The next-page tile takes the slot after the last tile drawn.
        GUI.DrawTexture(rect, levelNextButton);
        if (GUI.Button(rect, string.Empty))
        {
            Switch(1);
        }

        GUI.skin = gS;
        GUI.skin.label.fontSize = (int)(fontSize * Screen.width);
        GUI.skin.button.fontSize = (int)(fontSize * Screen.width);

        rect = new Rect(relWidth, (relHeight * 3.5f), relWidth * 1.5f, (relWidth * 1.5f));
        // The arrows appear only when the levels span more than one page.
        if (MiniGolfConstants.TOTAL_LEVELS > levelsPerPage)
        {
            if (GUI.Button(rect, leftButton))
            {
                Switch(-1);
            }
            rect.x = relWidth * 7.5f;
            if (GUI.Button(rect, rightButton))
            {
                Switch(1);
            }
        }
    }

    /// <summary>
    /// Moves iL by i and wraps it within ceil(total / levelsPerPage) pages. With 25 levels that is
    /// 3 pages, so -1 from page 0 gives 2 and +1 from page 2 gives 0.
    /// </summary>
    void Switch(int i)
    {
        iL += i;
        if (iL < 0)
        {
            iL = Mathf.CeilToInt ((float)MiniGolfConstants.TOTAL_LEVELS / levelsPerPage) - 1;
        }
        else if (iL >= Mathf.CeilToInt((float)MiniGolfConstants.TOTAL_LEVELS / levelsPerPage))
        {
            iL = 0;
        }
    }


}
