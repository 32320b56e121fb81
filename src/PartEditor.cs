using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Builds the course being edited, from the lines the course list hands over
/// (Utility.levelEditorObjects) or as a new course, and changes its selected part. A tap on a part
/// in the editor's view selects it.
/// </summary>
public class PartEditor : MonoBehaviour
{
	private static PartEditor _I;

	public static PartEditor I { get {

		if(_I == null){
			_I = FindObjectOfType<PartEditor>();
		}

		return _I;
	} }

	/// <summary>
	/// In the order of each part's obstacles; they are pointed at the selected part's obstacles.
	/// </summary>
	public UISetObstacleButton[] obstacleButtons;
	public int selected;

	List<GameObject> parts = new List<GameObject>();
	List<int> partPrefabs = new List<int>();
	string courseName;

	void Start()
	{
		List<string> lines = Utility.instance.levelEditorObjects;
		if (lines == null)
		{
			lines = NewCourse();
		}

		courseName = lines[0];
		PlayEditModeSwitcher.I.levelName.text = courseName;

		for (int i = 1; i < lines.Count; i++)
		{
			string[] x = lines[i].Split(',');
			float[] v = new float[9];
			for (int j = 0; j < 9; j++)
			{
				v[j] = float.Parse(x[j + 1], CultureInfo.InvariantCulture);
			}
			AddPart(int.Parse(x[0]), new Vector3(v[0], v[1], v[2]), Quaternion.Euler(v[3], v[4], v[5]), new Vector3(v[6], v[7], v[8]));
			int shown = int.Parse(x[10]);
			if (shown >= 0)
			{
				parts[i - 1].GetComponent<Part>().obstacles[shown].SetActive(true);
			}
		}

		Select(0);
	}

	/// <summary>
	/// Two straight parts and the hole, under the first free name "Course N".
	/// </summary>
	List<string> NewCourse()
	{
		Serialization.I.ProcessFiles();
		List<string> taken = new List<string>();
		foreach (Serialization.SaveFile f in Serialization.I.saveFiles)
		{
			taken.Add(Path.GetFileNameWithoutExtension(f.levelFile));
		}
		int n = 1;
		while (taken.Contains("Course " + n))
		{
			n++;
		}

		return new List<string> { "Course " + n, "0,0,0,0,0,0,0,1,1,1,-1", "0,0,0,4,0,0,0,1,1,1,-1", "1,0,0,8,0,0,0,1,1,1,-1" };
	}

	void AddPart(int prefab, Vector3 p, Quaternion r, Vector3 s)
	{
		GameObject g = Instantiate(LevelObjects.I.prefabs[prefab], p, r);
		g.transform.localScale = s;
		parts.Add(g);
		partPrefabs.Add(prefab);
	}

	void Update()
	{
		GameObject editCamera = PlayEditModeSwitcher.I.editCamera;
		if (!editCamera.activeInHierarchy)
		{
			return;
		}

		// The part whose collider the touch's ray meets first; a tap on nothing keeps the selection.
		foreach (Touch touch in Input.touches)
		{
			RaycastHit hit;
			if (Physics.Raycast(editCamera.GetComponent<Camera>().ScreenPointToRay(touch.position), out hit))
			{
				Transform t = hit.transform;
				while (t != null && !parts.Contains(t.gameObject))
				{
					t = t.parent;
				}
				if (t != null)
				{
					Select(parts.IndexOf(t.gameObject));
				}
			}
		}
	}

	public void Select(int i)
	{
		selected = i;
		Part part = parts[i].GetComponent<Part>();
		for (int k = 0; k < obstacleButtons.Length && k < part.obstacles.Length; k++)
		{
			obstacleButtons[k].prefab = part.obstacles[k];
		}
	}

	public void ReplaceSelectedWith(GameObject prefab)
	{
		GameObject old = parts[selected];
		GameObject g = Instantiate(prefab, old.transform.position, old.transform.rotation);
		g.transform.localScale = old.transform.localScale;
		Destroy(old);
		parts[selected] = g;
		partPrefabs[selected] = System.Array.IndexOf(LevelObjects.I.prefabs, prefab);
		Select(selected);
	}

	/// <summary>
	/// Clears the selected part's obstacles; the obstacle button then shows its own.
	/// </summary>
	public void SetObstacle()
	{
		parts[selected].GetComponent<Part>().DeactivateObstacles();
	}

	public void Save()
	{
		List<string> lines = new List<string> { courseName };
		for (int i = 0; i < parts.Count; i++)
		{
			Transform t = parts[i].transform;
			Vector3 r = t.eulerAngles;
			int shown = System.Array.FindIndex(parts[i].GetComponent<Part>().obstacles, o => o.activeSelf);
			lines.Add(string.Join(",", partPrefabs[i], F(t.position.x), F(t.position.y), F(t.position.z),
				F(r.x), F(r.y), F(r.z), F(t.localScale.x), F(t.localScale.y), F(t.localScale.z), shown));
		}
		Serialization.I.SaveLevel(lines);
		Utility.instance.levelEditorObjects = lines;
	}

	static string F(float f)
	{
		return f.ToString(CultureInfo.InvariantCulture);
	}
}
