// Stand-in for Simple Waypoint System (SWS): PathManager, the path object that holds the
// waypoints a mover follows.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }
}
