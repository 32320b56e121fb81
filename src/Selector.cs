/*
 * Keeps a list of selectable objects with only the current one active, and steps through them with
 * wraparound. Unlock state lives in PlayerPrefs under "SelectionObject" plus the index, with index
 * 0 always open. The confirmed choice is saved under "SelectedObject" and handed to Utility, and
 * Awake publishes instance so other scripts can reach it.
 */
using UnityEngine;

public class Selector : MonoBehaviour {

	public static Selector instance;

	public int selectionId;

	public int currentSelection;
	[SerializeField]
	public SelectionObject[] objects;
	[System.Serializable]
	public struct SelectionObject{
		public GameObject gameObject;
		public string name;
		[HideInInspector]
		public bool locked;
		public int creditCost;
	}

	public int setObject;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// Local copy of the saved index; the field stays 0 until SelectObject runs, which first
		// hides object 0.
		int currentSelection = PlayerPrefs.GetInt ("SelectedObject", 0);
		for (int i = 0; i < objects.Length; i++) {
			objects [i].gameObject.SetActive (false);
			objects[i].gameObject.transform.localPosition = Vector3.zero;
			if (i != 0 && PlayerPrefs.GetInt ("SelectionObject" + i) == 0) {
				objects [i].locked = true;
			}else{
				objects [i].locked = false;
			}
		}
		SelectObject (currentSelection);

		this.currentSelection = currentSelection;
		// Pushes the selection to Utility only when Utility has none yet.
		if (Utility.instance.selectedObject == null) {
			SetSelection ();
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void SelectObject (int i) {
		objects [currentSelection].gameObject.SetActive (false);
		currentSelection = i;
		objects [currentSelection].gameObject.SetActive (true);
	}

	/// <summary>
	/// Reads PlayerPrefs rather than the locked field, so it reflects the saved state.
	/// </summary>
	public bool IsCurrentSelectionLocked () {
		if (currentSelection != 0) {
			if (PlayerPrefs.GetInt ("SelectionObject" + currentSelection) == 0) {
				return true;
			}
		}
		return false;
	}

	public int CurrentSelectionCost () {
		return objects[currentSelection].creditCost;
	}

	public string CurrentSelectionName () {
		return objects[currentSelection].name;
	}

	public void CurrentSelectionUnlock () {
		objects [currentSelection].locked = false;
		PlayerPrefs.SetInt ("SelectionObject" + currentSelection, 1);
	}

	public void Unlock (int i) {
		objects [i].locked = false;
		PlayerPrefs.SetInt ("SelectionObject" + i, 1);
		if (PlayServices.I.loggedIn) {
			PlayServices.I.UnlockAchievement (PSLeaderboards.achievement_customiser);
		}
	}

	public void Switch (int i) {
		// Wraps only by jumping to the other end: with 5 objects, index 4 plus 1 gives 0 and index
		// 0 minus 1 gives 4.
		int newIndex = currentSelection + i;
		if (newIndex >= objects.Length) {
			newIndex = 0;
		} else if (newIndex < 0) {
			newIndex = objects.Length - 1;
		}
		SelectObject (newIndex);
	}

	public void SetSelection () {
		PlayerPrefs.SetInt ("SelectedObject", currentSelection);
		Utility.instance.SetSelection (objects [currentSelection].gameObject);
		setObject = currentSelection;
	}
}
