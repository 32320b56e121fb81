/*
 * Shows the settings button only while a MenuMain exists and toggles the settings panel. While the
 * panel is open, the button label follows the play services login state, and ToggleLogin logs out
 * or in to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour {
	static UISettings _I;
	public static UISettings I {
		get {
			if (_I==null) {
				_I = FindObjectOfType<UISettings>();
			}
			return _I;
		}
	}

	public GameObject pnl,btnSettings;
	public Text btnText;

	// Use this for initialization
	void Start () {
		pnl.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Compares first so that SetActive is called only when the wanted state differs from the
		// current one.
		if (btnSettings.activeSelf != (MenuMain.I != null)) {
			btnSettings.SetActive(MenuMain.I != null);
		}
		if (pnl.activeSelf) {
			btnText.text = PlayServices.I.loggedIn?"LOGOUT":"LOGIN";
		}
	}

	public  void ToggleLogin () {
        if (PlayServices.I.loggedIn) {
            PlayServices.I.Logout();
        } else {
            PlayServices.I.Login();
        }
	}

	public void ToggleSettingsPanel() {

		pnl.SetActive(!pnl.activeSelf);
	}

	public void PrivacyPolicy() {
		// Opens the privacy policy page in the device browser.
		Application.OpenURL("http://studio-site.example/page/android-privacy-policy");	
	}

}
