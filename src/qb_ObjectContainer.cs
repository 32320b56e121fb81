/*
 * Has no members; attaching it only marks a GameObject with this type.
 */
using UnityEngine;

public class qb_ObjectContainer : MonoBehaviour {

	
}
