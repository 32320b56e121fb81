using UnityEngine;

namespace SWS{
/// <summary>
/// This class triggers the attached UnityEvent if the objects collides or enters the trigger.
/// Additionally it provides an example method to trigger a explosion force.
/// </summary>
public class EventCollisionTrigger : MonoBehaviour 
{
	///Event which will be triggered. Add functions in the inspector.
	public UnityEngine.Events.UnityEvent myEvent;
	/// Triggers on trigger enter
	public bool onTrigger = true;
	/// Triggers on collision enter
	public bool onCollision = true;

	void OnTriggerEnter(Collider other)
	{
		// Each flag gates one path independently; with both set, either a trigger or a collision
		// fires the event.
		if(!onTrigger) return;
		
		myEvent.Invoke();
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(!onCollision) return;
		
		myEvent.Invoke();
	}

	/// <summary>
	/// Public method to add an explosion force to an assigned event.
	/// This searches all colliders within the explosion radius.
	/// </summary>
	/// <param name="power">Power of the explosion</param>
	public void ApplyForce(int power)
	{
		Vector3 center = transform.position;
		float radius = 5.0F;
		
		// Collects every collider within 5 units, including this object's own.
		Collider[] colliders = Physics.OverlapSphere(center, radius);

		foreach (Collider col in colliders)
		{
			// stop navMove and deactive navMeshAgent
			navMove nav = col.GetComponent<navMove>();
			
			if(nav != null)
			{
				// navMove objects are stopped and their NavMeshAgent disabled so physics can move
				// them; a navMove without a NavMeshAgent throws here.
				nav.Stop();
				col.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				// The collider is made solid so the body collides once pushed.
				col.isTrigger = false;
			}
			
			// add explosion force
			Rigidbody hit = col.GetComponent<Rigidbody>();
			
			if(hit != null)
			{
            	// An upwards modifier of 100 lifts bodies strongly; the force fades with distance
            	// and stops at the 5-unit radius.
            	hit.AddExplosionForce(power, center, radius, 100f);
			}
		}
	}

}
}
