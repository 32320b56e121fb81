/*
 * Scatters random prefabs over an integer grid spanning minMaxCorners, with x,y as the low corner
 * and z,w as the high one. Every spawned object is kept in a list, so a later Generate or Delete
 * destroys them first and starts an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneGenerator : MonoBehaviour {

	static SceneGenerator _I = null;
	public SceneObject[] objects;
	[System.Serializable]
	public struct SceneObject{
		public GameObject prefab;
		public float perc;
		public float minCenterDistanceSqr;
	}
	public Vector4 minMaxCorners;
	public LayerMask check;
	public float percMod = 1.0f;

	List<GameObject> sceneObjects;

	public static SceneGenerator I {
		get {
			if (_I == null) {
				_I = FindObjectOfType<SceneGenerator> ();
			}
			return _I;
		}
	}

	public void Delete () {
		if (sceneObjects != null) {
			foreach (GameObject o in sceneObjects) {
				Destroy (o);
			}
		}
		sceneObjects = new List<GameObject> ();
	}

	public void Generate () {
		if (sceneObjects != null) {
			foreach (GameObject oldObject in sceneObjects) {
				Destroy (oldObject);
			}
		}
		sceneObjects = new List<GameObject> ();

		SceneObject o;
		GameObject g;
		// Bounds are inclusive and truncated to ints, so corners (-2,-2,2,2) give 25 cells.
		for (int x = (int) minMaxCorners.x; x <= (int) minMaxCorners.z; x ++) {
			for (int z = (int) minMaxCorners.y; z <= (int) minMaxCorners.w; z ++) {
				o = objects[Random.Range (0, objects.Length)];
				// A cell spawns only if it is far enough from the origin, wins the perc * percMod
				// roll and has no collider on the check layers within 4 units.
				if (
					o.minCenterDistanceSqr <= (x * x) + (z * z) && 
					Random.value <= o.perc * percMod && 
					Physics.OverlapSphere (new Vector3 (x, 0.0f, z), 4.0f, check).Length == 0
				) {
					g = Instantiate (
						o.prefab, new Vector3 (x, -0.8f, z),
						Quaternion.Euler (new Vector3 (0, Random.Range (0, 360), 0))
					);
					sceneObjects.Add (g);
				}
			}
		}
	}
}
