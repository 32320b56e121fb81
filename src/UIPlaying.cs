/*
 * Drives the in-play HUD. Each frame it picks the power bar sprite from the ball's hit power, and
 * finds the spawned ball by its clone name so that shoot and power-slider input can reach it
 * through SendMessage. Requests for extra shots or double credits go to UnityAdsControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlaying : MonoBehaviour {

	static UIPlaying _I;
	public static UIPlaying I {
		get {
			if (_I==null) {
				_I = FindObjectOfType<UIPlaying>();
			}
			return _I;
		}
	}

    public GameObject inputControl;

    public Text txtShotsLeft;
    public Image imgPower;
    public Sprite[] bars;

    // Use this for initialization
    void Start () {
        if (inputControl==null) {
            inputControl = GameObject.Find("ball(Clone)");
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Ball.I != null) {
            // The power ratio is scaled to the last index: with 5 sprites and a ratio of 0.5, 0.5
            // × 4 = 2 selects bars[2].
            imgPower.sprite = bars[Mathf.RoundToInt(Ball.I.hitPower / Ball.hitPowerMax * (bars.Length-1))];
        }
        // While an ad dialog is open, the search for the ball is skipped.
        if (UnityAdsControl.Instance.InProcess)
        {
            return;
        }
        if (inputControl==null) {
            inputControl = GameObject.Find("ball(Clone)");
        }
	}

    public void Shoot() {
        // SendMessage calls a method named Click on every component of the ball object that has
        // one.
        inputControl.SendMessage("Click");
    }

    public void TryGetMoreShots() {
        UnityAdsControl.Instance.ShowVideoAdDialog("GET 4 MORE SHOTS BY WATCHNING AN AD?");
    }

	public void DoubleCompletionCredits() {
		UnityAdsControl.Instance.ShowDCVideoAdDialog("DOUBLE THE CREDITS EARNED BY WATCHNING AN AD?");
	}

    public void OnPowerChanged() {
        // The bool conversion uses Unity's null check, so a destroyed slider counts as missing.
        if (powerSlider) {
            inputControl.SendMessage("SetHitPower", powerSlider.value);
        }
    }

    [SerializeField]
    private Slider powerSlider;
}
