/*
 * Each node links to one successor through a connection that is either a straight line or a
 * quadratic Bezier curve bent by the control transform p1. Awake caches the connection length
 * once, as a straight distance for Linear or a summed approximation for Spline. GetConnectionPoint
 * and GetDirection then sample position and heading along that link for a parameter t.
 * GetNextNodeRandom simply returns that single successor.
 */
using UnityEngine;

public class Node : MonoBehaviour {
	public enum Type {
		Linear,
		Spline
	}

	[System.Serializable]
	public class NodeConnection {
		public Type type;
		public Transform p1;
		public Node node;
		public float connectionLength;

		public NodeConnection(Type t, Node n, float l) {
			type = t;
			node = n;
			connectionLength = l;
		}
	}

	public NodeConnection next;

	public Vector3 position {
		get {
			return this.transform.position;
		}
	}

	public Node GetNextNodeRandom() {
		return next.node;
	}

	void Awake() {
		if ((next == null) || (next.node == null))
			return;

		if (next.type == Type.Spline) {
			// Spline connections read p1 here, so they need a control transform assigned.
			next.connectionLength = this.GetConnectionLength(this.transform.position, next.p1.position, next.node.position);
			return;
		}

		next.connectionLength = Vector3.Distance(this.transform.position, next.node.position);
	}

	public float GetConnectionLength(Vector3 p0, Vector3 p1, Vector3 p2) {
		float ret = 0f;
		float numPoints = 20f;
		float delta = 1f / numPoints;

		// t counts 0 to 19, and each step adds the chord from t*0.05 to t*0.05+0.05, so the last
		// chord ends exactly at 1. With p1 at the midpoint of p0 and p2, the sum equals the
		// straight distance.
		for (float t = 0; t < numPoints; t++)
			ret += Vector3.Distance(this.GetPoint(p0, p1, p2, t * delta), this.GetPoint(p0, p1, p2, (t * delta) + delta));

		return ret;
	}

	public Vector3 GetConnectionPoint(float t) {
		// GetPoint clamps t for splines, and Vector3.Lerp clamps it for linear links, so t outside
		// [0, 1] stays at an endpoint.
		if (next.type == Type.Spline)
			return this.GetPoint(this.transform.position, next.p1.position, next.node.position, t);

		return Vector3.Lerp(this.transform.position, next.node.position, t);
	}

	// Returns point on the quadratic curve, t is clamped to [0, 1]
	public Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;
		return oneMinusT * oneMinusT * p0 +
			2f * oneMinusT * t * p1 +
			t * t * p2;
	}

	public Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		// Unlike GetPoint, t is not clamped here.
		return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
	}

	public Vector3 GetVelocity(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		return GetFirstDerivative(p0, p1, p2, t);
	}

	public Vector3 GetDirection(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		return GetVelocity(p0, p1, p2, t).normalized;
	}

	public Vector3 GetDirection(float t) {
		if (next.type == Type.Spline)
			return GetVelocity(this.transform.position, next.p1.position, next.node.position, t).normalized;
		else
			return (next.node.position - this.transform.position).normalized;
	}
}
