/*
 * Has no members; attaching it only tags a GameObject with this type.
 */
using UnityEngine;

public class qb_Object : MonoBehaviour {

	
}
