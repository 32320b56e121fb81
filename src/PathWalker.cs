/*
 * Moves this object along a chain of nodes at speed units per second and carries leftover distance
 * into the next connection. FollowPath must be called first to set the start node, and reaching a
 * node with no next connection ends the preview.
 */
using UnityEngine;

public class PathWalker : MonoBehaviour {

	float distance;
	float t;
	float tD;
	[HideInInspector]
	public Node n;
	public Vector3 pathOffset;
	public float speed;
	public int direction = 1;

	public GameObject cam;

	public void FollowPath (Node start) {
		n = start;
		transform.position = n.position;
		transform.LookAt (transform.position + n.GetDirection (0));
		t = distance = 0f;
		tD = n.next.connectionLength;
	}

	void Done () {
		GameManager.I.EndPreview ();
	}

	// Update is called once per frame
	void Update () {
		if (Loading_Manager.instance.inProcess)
			return;

		if(speed != 0){
			distance += Time.deltaTime * speed;
			// Example: with tD 0.6 and distance 1.0, the walker moves on one node with 0.4 left.
			while (distance >= tD) {
				if (n.next == null || n.next.node == null) {
					Done ();
					return;
				}
				n = n.next.node;
				distance -= tD;
				tD = n.next.connectionLength;
			}
		}
		t = distance / tD;

		Vector3 p = n.GetConnectionPoint (t);
		Vector3 dir = n.GetDirection (t);

		transform.LookAt (transform.position + dir);
		transform.position = p + pathOffset;
	}
}
