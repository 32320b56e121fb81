/*
 * Shows full-screen ads between rounds, choosing between a Google Mobile Ads interstitial and a
 * skippable ad from UnityAdsControl, and keeps one interstitial loading in reserve. Start issues
 * the first load. After an interstitial closes, or when neither ad can show, the old interstitial
 * is destroyed, the static field is nulled and a new one is requested. The Loading_Manager on the
 * same GameObject supplies the black and loading screens that each path turns off.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class Ad : MonoBehaviour
{
  /// <summary>
  /// Falls back to a scene search only while Awake has not yet run on any instance.
  /// </summary>
  public static Ad I
  {
    get
    {
      if (_instance == null)
      {
        _instance = GameObject.FindObjectOfType<Ad>();
      }

      return _instance;
    }
  }
  private static Ad _instance;
  /// <summary>
  /// Static, so all instances share one interstitial; RequestInterstitial creates a new one only
  /// while this is null.
  /// </summary>
  public static InterstitialAd interstitial;

  ////// AMAZON ADS //////////////                          

  private string amazonMobileAdKey = "AMAZON_APP_KEY";

  private string adUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
  public static Loading_Manager LM;

  private void Interstitial_OnAdLoaded(object sender, EventArgs e)
  {
  }

  private void Interstitial_OnAdClosed(object sender, EventArgs e)
  {
    LM.Black_Screen.SetActive(false);
    LM.Loading_Screen.SetActive(false);
    interstitial.Destroy();
    // Nulling after Destroy is what lets RequestInterstitial build the next ad.
    interstitial = null;
    RequestInterstitial();
  }

  private void Interstitial_OnAdOpening(object sender, EventArgs e)
  {
    LM.Black_Screen.SetActive(false);
    LM.Loading_Screen.SetActive(false);
  }

  private void OnDisable()
  {
    if (interstitial != null)
    {
      // Detaches the handlers so a disabled object gets no further ad callbacks.
      interstitial.OnAdOpening -= Interstitial_OnAdOpening;
      interstitial.OnAdClosed -= Interstitial_OnAdClosed;
      interstitial.OnAdLoaded -= Interstitial_OnAdLoaded;
    }
  }

  private void Awake()
  {
    _instance = this;
    // Loading_Manager must sit on this same GameObject, since every handler reaches the screens
    // through LM.
    LM = GetComponent<Loading_Manager>();
  }

  void Start()
  {
    RequestInterstitial();
  }

  public bool IsAdReady()
  {
    return interstitial != null && interstitial.IsLoaded();
  }

  AdRequest createAdRequest()
  {
    // A stored consent value of 1 adds the "npa" extra, which asks for non-personalized ads. Any
    // other value, including the default 0, sends a plain request.
    int consent = PlayerPrefs.GetInt(GDPRControl.GDPR_KEY, 0);
    if (consent == 1)
    {
      return new AdRequest.Builder().AddExtra("npa", "1").Build();
    }
    else
    {
      return new AdRequest.Builder().Build();
    }
  }

  public void RequestInterstitial()
  {
    if (interstitial == null)
    {
      interstitial = new InterstitialAd(adUnitId);

      interstitial.OnAdOpening += Interstitial_OnAdOpening;
      interstitial.OnAdClosed += Interstitial_OnAdClosed;
      interstitial.OnAdLoaded += Interstitial_OnAdLoaded;

      interstitial.LoadAd(createAdRequest());
    }
  }

  public void HideBlackScreen()
  {
    LM.Black_Screen.SetActive(false);
  }

  public void ShowInterstitial()
  {
    // Coin flip: a value above 0.5 prefers the interstitial, which is also tried when the
    // skippable ad isn't ready. For example, 0.3 with the skippable ad ready goes straight to it,
    // while 0.8 with no interstitial loaded falls through to the skippable ad if that is ready.
    bool showAdMob = UnityEngine.Random.value > 0.5f;
    if (showAdMob || !UnityAdsControl.Instance.IsAdReady(UnityAdsControl.Instance.skippableZoneId))
    {
      if (interstitial != null && interstitial.IsLoaded())
      {
        // The screens are hidden by the OnAdOpening handler on this path.
        interstitial.Show();
        return;
      }
    }

    if (UnityAdsControl.Instance.IsAdReady(UnityAdsControl.Instance.skippableZoneId))
    {
      UnityAdsControl.Instance.ShowSkippableAd();
      LM.Black_Screen.SetActive(false);
      LM.Loading_Screen.SetActive(false);
    }
    else
    {
      // Neither ad can show, so the screens are cleared and the interstitial is rebuilt so that a
      // fresh load starts for the next call.
      LM.Black_Screen.SetActive(false);
      LM.Loading_Screen.SetActive(false);
      if (interstitial != null)
        interstitial.Destroy();
      interstitial = null;
      RequestInterstitial();
      HideBlackScreen();
    }
  }
}
