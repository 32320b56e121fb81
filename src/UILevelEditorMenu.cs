/*
 * Builds the level editor's list of saved courses, with one row per save file cloned from a
 * template row, and shows a 3D preview of the selected course built from its serialized object
 * lines. Selecting a row moves the Play and Delete buttons to it and rebuilds the preview. Play
 * hands the row's objects and name to Utility.instance before loading the editor scene. Delete
 * removes the row, its file and the preview.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;

public class UILevelEditorMenu : MonoBehaviour {
	private static UILevelEditorMenu _I;
	
	public GameObject selectLevelPrefab;
	public GameObject createHint;
	
	private UISelectLevel selectedLevel;
	private List<GameObject> previewObjects;

	public static UILevelEditorMenu I { get {
				
		if(_I == null){
			_I = FindObjectOfType<UILevelEditorMenu>();
		}
			
		return _I;
	} }

	// Use this for initialization
	void Start () {
		Serialization.I.ProcessFiles();
		for(int i = 0; i < Serialization.I.saveFiles.Length; i++){
			UISelectLevel ut = Instantiate(selectLevelPrefab).GetComponent<UISelectLevel>();
			ut.transform.SetParent(selectLevelPrefab.transform.parent);
			// SetParent keeps world scale by default, so the scale is reset to one under the new
			// parent.
			ut.GetComponent<RectTransform>().localScale = Vector3.one;
			ut.index = i;
			ut.file = Serialization.I.saveFiles[i].levelFile;
			ut.txtLevelName.text = ut.name;
			
			Serialization.I.LoadLevel(i);
			
			string s = (i+1) + ". " + Serialization.I.saveFiles[i].levelName;
			// Labels longer than 14 characters become their first 11 characters plus "...". For
			// example, "1. My Big Course" becomes "1. My Big C...".
			if(s.Length > 14){
				s = s.Substring(0,11) + "...";
			}
			ut.name = s;
			ut.txtLevelName.text = s;
			ut.objects = Serialization.I.saveFiles[i].objects;
			
			if(i == 0){
				SelectLevel(ut);
			}
		}
		
		// The create hint shows only when there are no saves; the template row is hidden after
		// cloning.
		createHint.SetActive(Serialization.I.saveFiles.Length == 0);
		selectLevelPrefab.SetActive(false);
		Utility.instance.levelEditorObjects = null;
	}
	
	public void LoadMainMenu(){
		Application.LoadLevel("MainMenu");	
	}
	
	public void SelectLevel(UISelectLevel sL){
		
		if(selectedLevel != null){
			selectedLevel.btnPlay.SetActive(false);
			selectedLevel.btnDelete.SetActive(false);
		}
		
		selectedLevel = sL;
		PreviewLevel(sL);
		
		selectedLevel.btnPlay.SetActive(true);
		selectedLevel.btnDelete.SetActive(true);
	}
	
	public void PlaySelectedLevel(){
		Utility.instance.levelEditorObjects = selectedLevel.objects;	
		// The row's display name is passed, so it carries the number prefix and any truncation.
		Utility.instance.levelEditorName = selectedLevel.name;
		Application.LoadLevel("LevelEditor");	
	}
	
	public void DeleteSelectedLevel(){
		
		if(previewObjects != null){
			foreach(GameObject g in previewObjects){
				Destroy(g);	
			}
		}
		
		Destroy(selectedLevel.gameObject);
		File.Delete(selectedLevel.file);
		// No row is selected afterwards until SelectLevel runs again.
		selectedLevel = null;

		
	}
	
	public void NewCourse(){
		Application.LoadLevel("LevelEditor");
	}
	
	public void PreviewLevel(UISelectLevel sL){
		
		if(previewObjects == null){
			previewObjects = new List<GameObject>();	
		}
		
		foreach(GameObject g in previewObjects){
			Destroy(g);	
		}
		
		try {
			// Entry 0 is skipped. Each later entry has ten comma-separated fields: prefab index,
			// position x,y,z, Euler angles x,y,z and scale x,y,z. For example,
			// "3,0,0,5,0,90,0,1,1,1" places prefab 3 at (0,0,5), turned 90 degrees about y, at
			// unit scale.
			for(int i = 1; i < sL.objects.Count; i++){
				string[] xsplit = sL.objects[i].Split(',');

				GameObject g = Instantiate(LevelObjects.I.prefabs[int.Parse(xsplit[0])], new Vector3(float.Parse(xsplit[1]), 
					float.Parse(xsplit[2]), float.Parse(xsplit[3])), 
					Quaternion.Euler(float.Parse(xsplit[4]), float.Parse(xsplit[5]), float.Parse(xsplit[6])));

				g.transform.localScale = new Vector3(float.Parse(xsplit[7]), 
					float.Parse(xsplit[8]), float.Parse(xsplit[9]));

				// Obstacles are turned off and the Part component is removed, so the preview copy
				// keeps no Part behaviour.
				if(g.GetComponent<Part>() != null){
					g.GetComponent<Part>().DeactivateObstacles();
					Destroy(g.GetComponent<Part>());
				}

				previewObjects.Add(g);
			}
		} catch(System.Exception e){
			print("Error previewing Level: " + e.Message);	
		}
	}
}
