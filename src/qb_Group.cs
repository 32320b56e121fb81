/*
 * Names a group and collects objects by parenting them to its transform. Hide, Show, Freeze and
 * UnFreeze only set private flags.
 */
using UnityEngine;

public class qb_Group : MonoBehaviour {

	public string groupName;
	private bool visible;
	private bool frozen = false;
	
	public void AddObject(GameObject newObject) {
		newObject.transform.parent = transform;
	}
	
	public void Hide() {
		visible = false;
	}
	
	public void Show() {
		visible = true;
	}
	
	public void Freeze() {
		frozen = true;
	}
	
	public void UnFreeze() {
		frozen = false;
	}
	
	public void CleanUp() {
		// Destroys the group object immediately, and its child objects with it.
		DestroyImmediate(gameObject);
	}
}
