/*
 * Gives any rigidbody entering the trigger an impulse scaled by frame time, either along this
 * object's forward axis or along the body's own direction of travel.
 */
using UnityEngine;

public class SpeedUpTrack : MonoBehaviour
{
    [SerializeField]
    private bool userBoosterForward;
    [SerializeField]
    private float speedUpForce = 2400f;

    private Rigidbody mRigidbody;

	void Start ()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Hit with: " + other.gameObject.name);
        mRigidbody = other.gameObject.GetComponent<Rigidbody>();

        if (mRigidbody != null)
        {
            if (userBoosterForward)
            {
                mRigidbody.AddForce(this.transform.forward * Time.deltaTime * speedUpForce, ForceMode.Impulse);
            }
            else
            {
                // A body at rest has a normalized velocity of zero, so it gets no push here.
                mRigidbody.AddForce(mRigidbody.velocity.normalized * Time.deltaTime * speedUpForce, ForceMode.Impulse);
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // Marks the booster in the editor view.
        Gizmos.DrawSphere(this.gameObject.transform.position,0.25f);
    }

}
