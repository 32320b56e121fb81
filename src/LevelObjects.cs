using UnityEngine;

/// <summary>
/// The palette of course parts. A saved course line starts with the index of its part here.
/// </summary>
public class LevelObjects : MonoBehaviour
{
	private static LevelObjects _I;

	public static LevelObjects I { get {

		if(_I == null){
			_I = FindObjectOfType<LevelObjects>();
		}

		return _I;
	} }

	public GameObject[] prefabs;
}
