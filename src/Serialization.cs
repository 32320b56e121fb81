using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads and writes the editor's courses: one text file a course under persistentDataPath, line 0
/// the name, then one line a part: prefab,px,py,pz,rx,ry,rz,sx,sy,sz, then the index of the
/// part's shown obstacle (-1 for none).
/// </summary>
public class Serialization : MonoBehaviour
{
	private static Serialization _I;

	public static Serialization I { get {

		if(_I == null){
			_I = FindObjectOfType<Serialization>();
		}

		return _I;
	} }

	[System.Serializable]
	public class SaveFile
	{
		public string levelFile;
		public string levelName;
		public List<string> objects;
	}

	public SaveFile[] saveFiles;

	string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, "Courses"); }
	}

	/// <summary>
	/// Lists the saved courses, ordered by file name.
	/// </summary>
	public void ProcessFiles()
	{
		Directory.CreateDirectory(Folder);
		string[] files = Directory.GetFiles(Folder, "*.txt");
		System.Array.Sort(files);
		saveFiles = new SaveFile[files.Length];
		for (int i = 0; i < files.Length; i++)
		{
			saveFiles[i] = new SaveFile();
			saveFiles[i].levelFile = files[i];
		}
	}

	public void LoadLevel(int i)
	{
		saveFiles[i].objects = new List<string>(File.ReadAllLines(saveFiles[i].levelFile));
		saveFiles[i].levelName = saveFiles[i].objects.Count > 0 ? saveFiles[i].objects[0] : string.Empty;
	}

	/// <summary>
	/// Writes a course under its name; saving it again replaces the file.
	/// </summary>
	public void SaveLevel(List<string> objects)
	{
		Directory.CreateDirectory(Folder);
		string file = objects[0];
		foreach (char c in Path.GetInvalidFileNameChars())
		{
			file = file.Replace(c, '_');
		}
		File.WriteAllLines(Path.Combine(Folder, file + ".txt"), objects.ToArray());
	}
}
