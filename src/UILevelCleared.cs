using UnityEngine;
using UnityEngine.UI;

public class UILevelCleared : MonoBehaviour {

	static UILevelCleared _I;
	public static UILevelCleared I {
		get {
			if (_I==null) {
				_I = FindObjectOfType<UILevelCleared>();
			}
			return _I;
		}
	}

	public Sprite[] ratings;
	public Sprite[] powerups;
	public Image imgRating;
	public GameObject pnlFreePowerup;
	public Image imgFreePowerup;

	void Awake() {
		_I = this;
	}
}
