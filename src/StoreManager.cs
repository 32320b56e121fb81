/*
 * Runs an ad-for-unlock flow: InitiateUnlock stores the index and shows the ad dialog when the
 * current selection is locked, and OnSuccessVideoPlayback later unlocks that stored index and
 * refreshes the store UI.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	private static StoreManager _instance;
	public static StoreManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<StoreManager> ();
			}
			return _instance;
		}
	}

	public int pendingUnlockIndex = -1;

	void Awake(){
		_instance = this;
	}

	public void InitiateUnlock (int index) {
		if (index > 0) {
			if (Selector.instance.IsCurrentSelectionLocked ()) {
				pendingUnlockIndex = index;
				UnityAdsControl.Instance.ShowVideoAdDialog ("Unlock this golf ball by watching an ad?");
			}
		}
	}

	public void OnSuccessVideoPlayback () {
		Selector.instance.Unlock (pendingUnlockIndex);
		UIStore.I.RefreshUI ();
	}
}
