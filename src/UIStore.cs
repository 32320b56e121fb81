/*
 * Runs the store screen. It keeps a credits count that mirrors the "Money" player preference.
 * After each purchase, selection change or ad reward it writes the new total back and calls
 * RefreshUI, so that button visibility and affordability match. Ball browsing, selecting and
 * unlocking go through Selector.instance. Update keeps the two tab buttons opposite to the
 * powerups panel, and shows the free-credit offer only while an ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStore : MonoBehaviour
{
    private static UIStore _I;
    /// <summary>
    /// Lazy singleton: the first access searches the scene, and if nothing is found the search
    /// repeats on the next access.
    /// </summary>
    public static UIStore I
    {
        get
        {
            if (_I == null)
            {
                _I = FindObjectOfType<UIStore>();
            }

            return _I;
        }
    }

    public Button btnBalls;
    public Button btnPowerups;
    public GameObject pnlStore;
    public GameObject pnlPowerups;
    public GameObject freeCredit;
    public Button selectBall;
    public Button buyBall;
    public Text buyBallCost;
    public Button buyU1;
    public Button buyU2;
    public Button buyU3;
    public Text money;
    public Image selectBallImage;
    public Sprite select;
    public Sprite selected;
    public UIUseUpgradeButton tmpUnlockU;

    /// <summary>
    /// True only while a pending upgrade button is set and the powerups panel is visible.
    /// </summary>
    public bool unlocking { get { return tmpUnlockU != null && pnlPowerups.activeSelf; } }

    public Button removeAdsButton;

    int credits;

    void Start()
    {
        removeAdsButton.gameObject.SetActive(false);
        btnBalls.interactable = false;
        pnlPowerups.SetActive(false);
        credits = PlayerPrefs.GetInt("Money", 0);
        RefreshUI();        
    }
    private void Update()
    {
        btnPowerups.interactable = !pnlPowerups.activeSelf;
        // The balls tab is always the inverse of the powerups tab, so exactly one of the two is
        // clickable.
        btnBalls.interactable = !btnPowerups.interactable;
       
        // SetActive is called only when ad readiness differs from the current state, not every
        // frame.
        if (freeCredit.activeSelf != UnityAdsControl.Instance.IsAdReady(UnityAdsControl.Instance.zoneId))
        {
            freeCredit.SetActive(UnityAdsControl.Instance.IsAdReady(UnityAdsControl.Instance.zoneId));
        }
    }

    public void RefreshUI()
    {
        selectBall.gameObject.SetActive(!Selector.instance.IsCurrentSelectionLocked());
        selectBallImage.sprite = (Selector.instance.setObject == Selector.instance.currentSelection) ? selected : select;

        buyBall.gameObject.SetActive(Selector.instance.IsCurrentSelectionLocked());
        // Affordability check: with 120 credits and a cost of 150, the buy button stays visible
        // but disabled.
        buyBall.interactable = credits >= Selector.instance.CurrentSelectionCost();
        buyBallCost.text = string.Empty + Selector.instance.CurrentSelectionCost();

        // These thresholds match the prices charged in BuyPowerup for indices 0, 1 and 2.
        buyU1.interactable = credits >= 150;
        buyU2.interactable = credits >= 250;
        buyU3.interactable = credits >= 300;
        money.text = string.Empty + credits;
    }

    public void updateCredits()
    {
        credits = PlayerPrefs.GetInt("Money",0);

        RefreshUI();
    }   

    public void ChangeSelection(int i)
    {
        Selector.instance.Switch(i);
        RefreshUI();
    }

    public void SelectBall()
    {
        Selector.instance.SetSelection();
        RefreshUI();
    }
      

    public void UnlockBall()
    {
        Selector.instance.CurrentSelectionUnlock();
        // Subtracts the cost from the stored total rather than from the cached field, then saves
        // that result as the new total.
        credits = PlayerPrefs.GetInt("Money", 0) - Selector.instance.CurrentSelectionCost();
        PlayerPrefs.SetInt("Money", credits);
        RefreshUI();
    }

    public void BuyPowerup(int i, string pp)
    {
        // The index is replaced by its price: 0 gives 150, 1 gives 250, and any other value gives
        // 300.
        if(i==0) { i = 150; } else if(i==1) { i=250; } else { i = 300; }
        credits = PlayerPrefs.GetInt("Money", 0) - i;
        PlayerPrefs.SetInt("Money", credits);

        RefreshUI();
    }

    public void GameObjectEnable(GameObject g)
    {
        g.SetActive(true);
    }

    public void GameObjectDisable(GameObject g)
    {
        g.SetActive(false);
    }

    public void TryFreeCreditByVideoAd()
    {
       UnityAdsControl.Instance.ShowVideoAdDialog("GAIN 200 CREDITS BY WATCHING AN AD?");
    }

    public void OnSuccessVideoPlayback()
    {
        // Adds 200 to the stored total, matching the amount offered in TryFreeCreditByVideoAd.
        credits = PlayerPrefs.GetInt("Money", 0) + 200;
        PlayerPrefs.SetInt("Money", credits);
        RefreshUI();
        
    }

}
