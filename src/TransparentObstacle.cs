/*
 * Each frame after movement, casts a ray from this object toward a point just above the ball and
 * fades what it hits, except while the ball is within 0.5 units of the hole. Hits marked
 * TransparentObject get a Transparent component with the loaded material, other hits get
 * TransparentAuto, and hits marked TransparentNever are skipped. A repeat hit extends the timer on
 * the component already there instead of adding another.
 */
using UnityEngine;
using DG.Tweening;

public class TransparentObstacle : MonoBehaviour {
    public Material transparentMaterial;
    public Material originalMaterial;
    Transform ball;
    Transform hole;
    Vector3 ballOffset = new Vector3(0,0.75f,0);

    void Start () {
        // This overwrites any material set in the inspector; if the resource is not found the
        // field becomes null and LateUpdate does nothing.
        transparentMaterial = Resources.Load("transparentMaterial") as Material;
	}

	void LateUpdate() {
        // The ball and hole are looked up here rather than in Start and cached once found.
        if (ball == null) {
            ball = GameObject.FindWithTag("ball").transform;
        }
        if (hole == null) {
            hole = FindObjectOfType<TransparentHole>().transform;
        }
        if (transparentMaterial != null && Vector3.Distance(hole.position, ball.position) > 0.5f) {
            Vector3 dir = ball.position + ballOffset - transform.position;
            RaycastHit[] hits;
            // The direction aims 0.75 units above the ball, but the ray length is the distance to
            // the ball's own position.
            hits = Physics.RaycastAll(transform.position, dir, Vector3.Distance(transform.position, ball.position));
            Debug.DrawRay(transform.position, dir, Color.cyan);

            for (int i=0;i<hits.Length;i++) {
                if (hits[i].transform.gameObject.GetComponent<TransparentNever>() == null) {
                    TransparentScript ts = hits[i].transform.gameObject.GetComponent<TransparentScript>();
                    if (hits[i].transform.gameObject.GetComponent<TransparentObject>() != null) {
                        Transparent tt = hits[i].transform.gameObject.GetComponent<Transparent>();
                        if (tt == null) {
                            hits[i].transform.gameObject.AddComponent<Transparent>().Setup(0.1f, transparentMaterial);
                        } else {
                            // Each frame the ray still hits the object, twice that frame's time is
                            // added to its timer.
                            tt.IncreaseTimer(Time.deltaTime * 2);
                        }
                    } else {
                        TransparentAuto ta = hits[i].transform.gameObject.GetComponent<TransparentAuto>();
                        if (ta == null) {
                            hits[i].transform.gameObject.AddComponent<TransparentAuto>().Setup(0.1f);
                        } else {
                            ta.IncreaseTimer(Time.deltaTime * 2);
                        }
                    }
                }
            }
        }
	}
}
