/*
 * Shows the prefab's ObjectInfo icon and, when pressed, calls PartEditor.I.SetObstacle and then
 * activates the prefab object.
 */
using UnityEngine;

public class UISetObstacleButton : MonoBehaviour {

	public GameObject prefab;

	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Image>().sprite = prefab.GetComponent<ObjectInfo>().icon;
	}
	
	public void SetObstacle () {
		PartEditor.I.SetObstacle();
		prefab.SetActive(true);
	}
}
