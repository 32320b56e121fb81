using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Wraps Unity Ads: a confirmation dialog (UIControl), rewarded and skippable ads, and routing of
/// rewarded completions.
/// </summary>
public class UnityAdsControl : MonoBehaviour
{
    private static UnityAdsControl _instance;

    public static UnityAdsControl Instance
    {
        get
        {
            if(_instance == null) _instance = FindObjectOfType<UnityAdsControl>();
            return _instance;
        }
    }

    public GameObject UIControl;

    public Text textbox;

    private bool enableTestMode = false;

    string gameId = "YOUR_UNITY_GAME_ID";                    //fill this with your unity game ID
    public string zoneId = "rewardedVideo";                     //fill this with your unity Video zone ID
    public string skippableZoneId = "video";    //fill this with your unity skippable zone ID
    private  ShowOptions optionsRewarded; //reward function options
    private ShowOptions optionsSkippable; //skippable function options

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Set true whenever the player declines, any rewarded ad ends, or no ad is ready, so callers
    /// can move on.
    /// </summary>
    public bool hasMadeChoice = false;
    // Use this for initialization
    void Start()
    {
        initUnityAds();
    }

    /// <summary>
    /// Tags a rewarded show so HandleShowResult credits the daily bonus instead of the store or
    /// game.
    /// </summary>
    private string pendingAction = "none";

    public bool InProcess
    {
        get
        {
            // True while the confirmation dialog is open; UIPlaying pauses its ball lookup on
            // this.
            return UIControl.activeSelf;
        }
    }

    public void ShowVideoAdDialog(string s) {
        // A double-credits offer that was declined is not paid by a later video.
        if (pendingAction.Equals("double_credits")) pendingAction = "none";
        textbox.text = s;
        // The dialog opens only if an ad is ready; otherwise hasMadeChoice is set at once so the
        // flow does not wait.
        if (Advertisement.isInitialized && Advertisement.IsReady(zoneId)) {
            UIControl.SetActive(true);
        } else {
            hasMadeChoice = true;
        }
    }

    public void ShowSkippableAd()
    {
            if (Advertisement.isInitialized && Advertisement.IsReady(skippableZoneId)) {
                Advertisement.Show(skippableZoneId, optionsSkippable); //show skippable ad
            }
    }

    public bool IsAdReady(string zone) {
        return Advertisement.isInitialized && Advertisement.IsReady(zone);
    }

    void OnLevelWasLoaded() {
        // Closes the dialog after every scene load, and its offer with it.
        HideVideoAdDialog();
        EndOffer();
    }

    public void HideVideoAdDialog()
    {
        if (UIControl.activeSelf)
        {
            UIControl.SetActive(false);
        }
    }

    void initUnityAds()
    {
        if (Advertisement.isSupported)
        { //If the current platform is supported
            if (!Advertisement.isInitialized)
            { //If Unity Ad isn't initialised
                // Initialized only on supported platforms and only once; the options below are
                // built regardless, so the callbacks are always set.
                Advertisement.Initialize(gameId); //Initialise with the gameId
            }
        }
        //initialise the reward function and skippable function options
        optionsRewarded = new ShowOptions();
        optionsRewarded.resultCallback = HandleShowResult;

        optionsSkippable = new ShowOptions();
        optionsSkippable.resultCallback = HandleSkippableResult;
    }

    public void VideoAdPlay()
    {
        // The dialog is hidden before the ad is shown so it does not sit over it.
        UIControl.SetActive(false);
        //Check if Video Ad with zone Id is ready
        if (Advertisement.isInitialized && Advertisement.IsReady(zoneId))
        {
            //Show video ad if ready
            Advertisement.Show(zoneId, optionsRewarded); //Show reward ad
        }
        else {
            hasMadeChoice = true;
        }
    }

    public void VideoAdDeclinePlay()
    {
        hasMadeChoice = true;
        EndOffer();
        UIControl.SetActive(false);
    }

	public void ShowDCVideoAdDialog (string message)
	{
		ShowVideoAdDialog(message);
		pendingAction = "double_credits";
	}

    public void showDoubleRewardVideo() {
        if (Advertisement.isInitialized && Advertisement.IsReady(zoneId)) {
            // Set only when the ad actually shows. It is cleared when the ad ends, whatever its
            // result, so a later rewarded ad does not go to the daily bonus.
            pendingAction = "double_reward_video";
            Advertisement.Show(zoneId, optionsRewarded);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // The black screen is hidden and hasMadeChoice is set for every result, including skips
        // and failures.
        Ad.I.HideBlackScreen();
        hasMadeChoice = true;
        switch (result)
        {
            case ShowResult.Finished:
                // Priority: a daily-bonus tag first, then double credits, a waiting ball unlock, a
                // waiting power-up, the store, then the game manager; only one of them is rewarded.
                if (pendingAction.Equals("double_reward_video")) {
                    pendingAction = "none";

                    if (DailyBonusManager.Instance) {
                        DailyBonusManager.Instance.onDoubleBonusVideoComplete();
                    }
                } else if (pendingAction.Equals("double_credits")) {
                    // Pays the credits of that clear once more.
                    PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + MenuCleared.I.earnedCredits);
                    UIIngame.I.btnDoubleCredits.SetActive(false);
                } else if (StoreManager.Instance != null && StoreManager.Instance.pendingUnlockIndex > 0) {
                    StoreManager.Instance.OnSuccessVideoPlayback();
                } else if (UIUpgrades.I != null && UIUpgrades.I.unlocking) {
                    UIUpgrades.I.OnSuccessVideoPlayback();
                } else if (UIStore.I != null) {
                    UIStore.I.OnSuccessVideoPlayback();
                } else if (GameManager.I != null) {
                    GameManager.I.OnSuccessVideoPlayback();
                }

                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
        EndOffer();
    }

    /// <summary>
    /// The dialog's offer is over, rewarded or not, so a later video pays only the offer of its own
    /// dialog.
    /// </summary>
    void EndOffer()
    {
        pendingAction = "none";
        if (StoreManager.Instance != null) StoreManager.Instance.pendingUnlockIndex = -1;
        if (UIUpgrades.I != null) UIUpgrades.I.tmpUnlockU = null;
    }

    private void HandleSkippableResult(ShowResult result)
    {
        // Skippable ads give no reward, whatever the result.
        Ad.I.HideBlackScreen();
    }
}
