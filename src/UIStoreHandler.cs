/*
 * Holds the product id for the remove-ads purchase. grantRemoveAds hides the buy and purchase
 * buttons, shows select, stores the removal flag and sets keys SelectionObject0 to
 * SelectionObject9 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoreHandler : MonoBehaviour
{
    public static string kProductUnlockAds = "remove.ads.unlock.all.ball.skins";
    public Button purchaseButton;
    public Button selectBallImage;
    public Button buyBall;

    void Start()
    {

    }

    void grantRemoveAds()
    {
        buyBall.gameObject.SetActive(false);
        selectBallImage.gameObject.SetActive(true);
        purchaseButton.gameObject.SetActive(false);
        PlayerPrefs.SetInt(MiniGolfConstants.HAS_REMOVED_ADS, 1);
        for (int i = 0; i < 10; i++)
            PlayerPrefs.SetInt("SelectionObject" + i, 1);
    }
}
