// Stand-in for Simple Waypoint System (SWS): navMove, which walks its object from waypoint to
// waypoint at its NavMeshAgent's speed while the agent is enabled, until Stop.
using UnityEngine;
using UnityEngine.AI;

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public PathManager pathContainer;

        int current;
        bool stopped;
        NavMeshAgent agent;

        void Update()
        {
            if (agent == null) agent = GetComponent<NavMeshAgent>();
            if (stopped || agent == null || !agent.enabled || pathContainer == null || pathContainer.waypoints == null) return;
            Transform[] wps = pathContainer.waypoints;
            if (current >= wps.Length) return;
            if (wps[current] == null) { current++; return; }
            Vector3 to = wps[current].position - transform.position;
            float dist = to.magnitude, step = agent.speed * Time.deltaTime;
            if (dist <= step)
            {
                transform.position = wps[current].position;
                current++;
            }
            else transform.position = transform.position + to * (step / dist);
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.magnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(flat);
        }

        public void Stop()
        {
            stopped = true;
        }
    }
}
