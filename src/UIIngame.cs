using UnityEngine;
using UnityEngine.UI;

public class UIIngame : MonoBehaviour {

	/// <summary>
	/// Lazy singleton: the first access searches the scene, and later accesses reuse the result.
	/// </summary>
	static UIIngame _I;
	public static UIIngame I {
		get {
			if (_I==null) {
				_I = FindObjectOfType<UIIngame>();
			}
			return _I;
		}
	}

	public GameObject pnlPreview,pnlPlaying,pnlCleared,pnlGameOver,pnlRating;

    public GameObject btnMoreShots;

    public GameObject btnDoubleCredits;

    public Button[] removeAdsButton;

    // Use this for initialization
    void Start () {
        // Remove-ads buttons are always hidden when this panel starts.
        for (int i=0;i<removeAdsButton.Length;i++) {
            removeAdsButton[i].gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void EndPreview() {
        // Guarded so the preview button does nothing in scenes without a GameManager.
        if (GameManager.I != null) {
            GameManager.I.EndPreview();
        }
    }
}
