/*
 * Runs a daily login reward whose last claim date and reward index persist in PlayerPrefs. Start
 * reveals the reward slots reached so far and shows the panel when a claim is open. A claim adds
 * that day's points, doubled on the video path, to the stored "Money" total, then advances the
 * index, wrapping to zero after the last reward, and refreshes the store's credit display. Once a
 * date is saved, at most one claim per calendar day is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Globalization;

public class DailyBonusManager : MonoBehaviour 
{
    public static DailyBonusManager Instance;
    public GameObject UIContainer;
    public GameObject UIUnityDialog;

    public GameObject[] goDailyBonusList;
    public int[] dailyBonusPoints;
    public GameObject pointsContainer;
    public Text pointsLabel;

    /// <summary>
    /// Today's month, day and year, filled in initDailyBonus; canClaimToday rebuilds a DateTime
    /// from it, so it must be filled before a saved date is compared.
    /// </summary>
    int[] currentDay = new int[3];
    int[] lastClaimedDay = new int[3];
    /// <summary>
    /// Index into dailyBonusPoints of the next reward to claim.
    /// </summary>
    int completedDayCount;

    
    string DAILY_BONUS_PROGRESS_KEY = "_key_daily_progress_bonus";
    string LAST_BONUS_CLAIMED_DATE_KEY = "_key_last_bonus_claimed_date";
    string lastBonusDateClaimed;
    private const string DATE_FORMAT = "MM/dd/yyyy";


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start ()
    {
        initDailyBonus();
	}

    void initDailyBonus()
    { 
        // Null when nothing was ever claimed, which canClaimToday treats as claimable.
        lastBonusDateClaimed = PlayerPrefs.GetString(LAST_BONUS_CLAIMED_DATE_KEY, null);
        System.DateTime todaysDate = System.DateTime.Today;
        currentDay[0] = todaysDate.Month;
        currentDay[1] = todaysDate.Day;
        currentDay[2] = todaysDate.Year;
       
        completedDayCount = PlayerPrefs.GetInt(DAILY_BONUS_PROGRESS_KEY, 0);

        // Activates slots 0 through completedDayCount; for example, a count of 2 shows the first
        // three slots, and later slots keep their scene state.
        for (int i = 0; i < goDailyBonusList.Length; i++)
        {
            if (i <= completedDayCount)
            {
                goDailyBonusList[i].SetActive(true);
            }
        }
       

        UIContainer.SetActive( canClaimToday() );
    }

    public bool isShowing()
    {
        return UIContainer.activeSelf;
    }

    public void onClaimTodayBonus(bool isDoubleValue)
    {   
        if (canClaimToday())
        {
            System.DateTime todaysDate = System.DateTime.Today;
            lastBonusDateClaimed = todaysDate.ToString(DATE_FORMAT);
            PlayerPrefs.SetString(LAST_BONUS_CLAIMED_DATE_KEY, lastBonusDateClaimed);

            int currentPoints = PlayerPrefs.GetInt("Money", 0);
            int pointsBonus = dailyBonusPoints[completedDayCount];
            if(isDoubleValue)
                pointsBonus = pointsBonus + pointsBonus;

            showPointsNotif(string.Format("you  got  {0} points!", pointsBonus));
            // From here pointsBonus holds the new total: 50 stored plus a 20 bonus doubled to 40
            // gives 90.
            pointsBonus = pointsBonus + currentPoints;
            PlayerPrefs.SetInt("Money", pointsBonus);
            Debug.Log(currentPoints + " : new: " + pointsBonus);

            // Wraps after the last reward: with 7 entries, index 6 goes back to 0.
            if ( completedDayCount < dailyBonusPoints.Length - 1)
            {
                completedDayCount++;
            }
            else
            {
                completedDayCount = 0;
            }

            PlayerPrefs.SetInt(DAILY_BONUS_PROGRESS_KEY, completedDayCount);

            UIStore.I.updateCredits();
        }
    }

    public void onDoubleTodaysBonus()
    {
        // The doubled claim itself happens in onDoubleBonusVideoComplete, not here.
        UnityAdsControl.Instance.showDoubleRewardVideo();
    }

    public void onDoubleBonusVideoComplete()
    {
        UIContainer.SetActive(false);
        onClaimTodayBonus(true);
    }

    private bool canClaimToday()
    {
        bool canClaim = false;

        if (!string.IsNullOrEmpty(lastBonusDateClaimed))
        {
            DateTime dateResult;
            // An unparsable saved date counts as claimable, just like a missing one.
            if( DateTime.TryParseExact( lastBonusDateClaimed, DATE_FORMAT, null, DateTimeStyles.None, out dateResult) )
            {
                lastClaimedDay[0] = dateResult.Month;
                lastClaimedDay[1] = dateResult.Day;
                lastClaimedDay[2] = dateResult.Year;

                // Both dates are rebuilt at midnight, so only calendar days are compared: a claim
                // at 23:59 allows the next one at 00:00.
                DateTime currentDate = new DateTime(currentDay[2], currentDay[0], currentDay[1]);
                DateTime lastClaimedDate = new DateTime(lastClaimedDay[2], lastClaimedDay[0], lastClaimedDay[1]);
                // A claim is also refused once progress runs past the last entry of
                // goDailyBonusList.
                if (currentDate > lastClaimedDate &&
                completedDayCount < goDailyBonusList.Length)
                {
                    canClaim = true;
                }
            }else
            {
                canClaim = true;
            }
        }
        else
        {
            canClaim = true;
        }

        return canClaim;
    }

    public void showPointsNotif(string message)
    {
        pointsLabel.text = message;

        // Slides the banner to y 100, holds it for 2 s, then slides it to y -100, taking 2.8 s in
        // all.
        Sequence seq = DOTween.Sequence();
        seq.Append(pointsContainer.transform.DOMoveY(100, 0.4f).SetEase(Ease.Linear));
        seq.AppendInterval(2f);
        seq.Append(pointsContainer.transform.DOMoveY(-100, 0.4f).SetEase(Ease.InBack));
        seq.OnComplete(() =>
        {
        });
    }

    /// <summary>
    /// Removes only the index and the claim date, so the next start shows the panel at the first
    /// reward; Money is left unchanged.
    /// </summary>
    public void tmpClear()
    {
        PlayerPrefs.DeleteKey(DAILY_BONUS_PROGRESS_KEY);
        PlayerPrefs.DeleteKey(LAST_BONUS_CLAIMED_DATE_KEY);
    }

    public void onDoubleRewardByVideo()
    {
        UIUnityDialog.SetActive(true);    
    }
}
