/*
 * Shows the prefab's ObjectInfo icon and, when pressed, asks PartEditor to replace the selected
 * part with that prefab.
 */
using UnityEngine;

public class UISetPartButton : MonoBehaviour {

	public GameObject prefab;

	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Image>().sprite = prefab.GetComponent<ObjectInfo>().icon;
	}
	
	public void SetSelectedPart () {
		PartEditor.I.ReplaceSelectedWith(prefab);
	}
}
