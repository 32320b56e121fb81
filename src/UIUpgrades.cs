/*
 * Owns the in-game powerups panel. It shows or hides it and forwards ball-hit and ball-stopped
 * events to each listed upgrade button in list order. TryUnlockByVideoAd remembers the requesting
 * button before showing the ad dialog. OnSuccessVideoPlayback then rewards that button and clears
 * it, so unlocking is true between those two calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUpgrades : MonoBehaviour
{
    private static UIUpgrades _I;
    public static UIUpgrades I
    {
        get
        {
            if (_I == null)
            {
                _I = FindObjectOfType<UIUpgrades>();
            }

            return _I;
        }
    }

    [System.Serializable]
    public enum Upgrade
    {
        Bounce,
        ExtraShot,
        Ghost
    }

    public GameObject panel;

    public List<UIUseUpgradeButton> powerups;

    #region Unlock by watching video ad
    public UIUseUpgradeButton tmpUnlockU;
    public bool unlocking { get { return tmpUnlockU != null; } }
    #endregion

    void Start()
    {

    }

    public void HidePanel()
    {
        panel.SetActive(false);
    }

    public void ShowPanel()
    {
        panel.SetActive(true);
    }

    public void OnBallStopped()
    {
        for (int i = 0; i < powerups.Count; i++)
        {
            powerups[i].OnBallStopped();
        }
    }

    public void OnBallHit()
    {
        for (int i = 0; i < powerups.Count; i++)
        {
            powerups[i].OnBallHit();
        }
    }

    public void TryUnlockByVideoAd(UIUseUpgradeButton u)
    {
        tmpUnlockU = u;
        UnityAdsControl.Instance.ShowVideoAdDialog("Gain 1 powerup by watching an ad?");
    }

    /// <summary>
    /// Expects TryUnlockByVideoAd to have set tmpUnlockU first, and clearing it afterwards ends the
    /// unlocking state.
    /// </summary>
    public void OnSuccessVideoPlayback()
    {
        tmpUnlockU.OnSuccessVideoPlayback();
        tmpUnlockU = null;
    }
}
