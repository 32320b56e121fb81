using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading_Manager : MonoBehaviour { // Handles loading new levels by calling specific functions.

    private static Loading_Manager _instance;
    public AsyncOperation async;
    public GameObject Loading_Screen;
    public GameObject Black_Screen;
    public GameObject Button_Screen;
    public Text startLevelButton;
    public bool isGameScene;
    public int LvlToLoad;
    int TotalPlays;
    int AdLevels = 2;

    public static Loading_Manager instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType<Loading_Manager>();
            }
            return _instance;
        }
    }

    public bool inProcess {
        // True from the moment a load starts until the loading and button screens are both hidden
        // again.
        get { return Loading_Screen.activeSelf || Button_Screen.activeSelf; }
    }

	// Use this for initialization.
	void Start () {
        Loading_Screen.SetActive(false); // Hide the loading screen at the start.
	}

	// Update is called once per frame.
	void Update () {
        if (Loading_Screen.activeSelf) { // If the loading is active.
            // Invoke runs on scaled time, so a load started from a paused game would never call
            // Load_Now unless time is running.
            Time.timeScale = 1; // Keep time running at normal speed.
        }
	}

    /// <summary>
    /// Loads the specified level.
    /// </summary>
    public void Load_Level(int LevelNumber, float Delay, string s = "Start New Level", bool ShowBlack = false) {
        isGameScene = ShowBlack;
        Loading_Screen.SetActive(true); // Show loading Screen.
        LvlToLoad = LevelNumber; // Set the level we're going to load.
        startLevelButton.text = s; // Set the text of the button.

        if (CrossPromoOldGUI.instance != null) // If the cross promo exists.
            CrossPromoOldGUI.instance.hide = true; // Hide the Cross Promo.
        if (MenuLevelSelection.Instance != null) // If the level selection has been used.
            MenuLevelSelection.Instance.show = false; // Toggle the level selection's display to false.

        // The delay is in seconds of game time, which is why Update keeps the time scale at 1.
        Invoke("Load_Now", Delay); // Invoke the load_Now function after the delay.
    }

    void Load_Now() {
        StartCoroutine(Load_Level_Dynamically(LvlToLoad)); // Load the level dynamically.
    }

    /// <summary>
    /// Coroutine to load the level dynamically.
    /// </summary>
    IEnumerator Load_Level_Dynamically(int LevelToLoad) {
        async = Application.LoadLevelAsync(LevelToLoad); // Load the level asynchronously.
        // The button screen only appears after the new scene has fully loaded.
        while (!async.isDone) { // While it isn't done loading.
            yield return null; // Do nothing.
        }
        // Done Loading.
        Button_Screen.SetActive(true); // Show the Button Screen.
    }

    /// <summary>
    /// Counts every scene load. The count only carries across loads while this object survives
    /// them.
    /// </summary>
    void OnLevelWasLoaded() {
        TotalPlays++; // Increment the total plays.
    }

    /// <summary>
    /// Shows the ad based on whether the game is a minigame or not.
    /// </summary>
    public void Show_Ad_Now() {
        // Any nonzero value skips the ad entirely and closes both screens.
        int value = PlayerPrefs.GetInt(MiniGolfConstants.HAS_REMOVED_ADS, 0);
        if (value == 0)
        {
            int lvl = Application.loadedLevel;

            Debug.Log("Trying to show ad.");
            // An ad is shown at most once every two loads, because the counter resets after an ad.
            // Levels 1 and 2 never show one. When an ad is shown, the loading screen is left on
            // here for the ad's callbacks to close.
            if (TotalPlays >= AdLevels && Ad.I.IsAdReady() && lvl != 1 && lvl != 2) // If the total plays is greater than the ad levels, the ad is ready, and it isn't level 1 or 2
            {
                Black_Screen.SetActive(true); // Enable the Black_Screen.
                TotalPlays = 0; // Reset the total plays.
                Button_Screen.SetActive(false); // Disable the button screen.
                Ad.I.ShowInterstitial(); // Show the ad.
            }
            else
            {
                Loading_Screen.SetActive(false); // Disable the loading screen.
                Button_Screen.SetActive(false); // Disable the button screen.
            }
        }
        else
        {
            Loading_Screen.SetActive(false); // Disable the loading screen.
            Button_Screen.SetActive(false); // Disable the button screen.
        }
    }
}
