/*
 * Holds one saved course's row data, filled in by UILevelEditorMenu.Start; its button handler asks
 * the menu to select this row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UISelectLevel : MonoBehaviour {
	public int index;
	public string file;
	public List<string> objects;
	public GameObject btnPlay;
	public GameObject btnDelete;
	public Text txtLevelName;

	public void PreviewLevel(){
		UILevelEditorMenu.I.SelectLevel(this);
	}


}
