/*
 * Holds an inspector-set source object and target objects, with no behaviour of its own.
 */
using UnityEngine;

public class SelectedObject : MonoBehaviour {
	public GameObject getMatFrom;
	public GameObject[] setMatOn;
}
