using UnityEngine;
using UnityEngine.UI;

public class UIUseUpgradeButton : MonoBehaviour {

	public UIUpgrades.Upgrade upgrade;
	public Text amountU;

	Button btn;
	string pp;

	// Use this for initialization
	void Start () {
		amountU.text = ""+PlayerPrefs.GetInt(pp, 0);
		btn = GetComponent<Button>();

		if (UIUpgrades.I != null)
        {
			UIUpgrades.I.powerups.Add(this);
		}
	}

	void OnEnable() {
		// Set here, as OnEnable runs before Start. The PlayerPrefs key comes from the enum's
		// integer, e.g. "Upgrade_2"; reordering the enum changes which saved count is read.
		pp = "Upgrade_"+(int)upgrade;
		// Re-read on every enable, since counts can change while the button is hidden.
		amountU.text = ""+PlayerPrefs.GetInt(pp, 0);
	}

	public void OnBallHit() {
		btn.interactable = false;
	}

	public void OnBallStopped() {
		btn.interactable = true;
	}

	public void UseUpgrade() {

        if (PlayerPrefs.GetInt(pp, 0) > 0)
        {
			// Counts are kept within 0..99.
			PlayerPrefs.SetInt(pp, Mathf.Clamp(PlayerPrefs.GetInt(pp, 0) - 1, 0, 99));
			amountU.text = ""+PlayerPrefs.GetInt(pp, 0);
			GameManager.I.ApplyPowerup(upgrade);
			btn.interactable = false;
		}
	}

	public void Buy(int p) {
		// The count is raised before the store is told; at 99 a purchase is refused.
		if (PlayerPrefs.GetInt(pp, 0) >= 99)
			return;
		PlayerPrefs.SetInt(pp, Mathf.Clamp(PlayerPrefs.GetInt(pp, 0) + 1, 0, 99));
		amountU.text = ""+PlayerPrefs.GetInt(pp, 0);
        UIStore.I.BuyPowerup(p, pp);
	}

    public void OnSuccessVideoPlayback() {
        PlayerPrefs.SetInt(pp, Mathf.Clamp(PlayerPrefs.GetInt(pp, 0) + 1, 0, 99));
        amountU.text = "" + PlayerPrefs.GetInt(pp, 0);
    }
}
