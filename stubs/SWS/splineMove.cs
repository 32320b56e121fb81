// Stand-in for Simple Waypoint System (SWS): splineMove, which moves its object from the first to
// the last waypoint of its path with a DOTween tween, facing the way it goes.
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f; // units per second
        public Tweener tween;

        int pauseId;

        // Builds the tween along straight segments between the waypoints, over path length / speed
        // seconds, and puts the object at the first waypoint.
        public void StartMove()
        {
            if (pathContainer == null || pathContainer.waypoints == null || pathContainer.waypoints.Length < 2)
            {
                Debug.Log(name + ": splineMove has no path with two waypoints");
                return;
            }
            if (tween != null) tween.Kill();
            pauseId++;
            Transform[] wps = pathContainer.waypoints;
            Vector3[] points = new Vector3[wps.Length];
            float[] dist = new float[wps.Length];
            for (int i = 0; i < wps.Length; i++)
            {
                points[i] = wps[i].position;
                if (i > 0) dist[i] = dist[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
            float length = dist[dist.Length - 1];
            Transform t = transform;
            Place(t, points, dist, 0f);
            tween = new Tweener(t, speed > 0f ? length / speed : 0f, tw => a => Place(t, points, dist, a * length))
                .SetEase(Ease.Linear);
        }

        static void Place(Transform t, Vector3[] points, float[] dist, float d)
        {
            int i = 1;
            while (i < points.Length - 1 && dist[i] < d) i++;
            Vector3 dir = points[i] - points[i - 1];
            float segment = dist[i] - dist[i - 1];
            t.position = segment > 0f ? points[i - 1] + dir * ((d - dist[i - 1]) / segment) : points[i];
            if (dir.magnitude > 0.0001f) t.rotation = Quaternion.LookRotation(dir);
        }

        // Holds the tween; with seconds > 0 it goes on by itself after that long.
        public void Pause(float seconds = 0f)
        {
            pauseId++;
            if (tween == null) return;
            tween.Pause();
            if (seconds > 0f) StartCoroutine(ResumeAfter(seconds, pauseId));
        }

        IEnumerator ResumeAfter(float seconds, int id)
        {
            yield return new WaitForSeconds(seconds);
            if (id == pauseId) Resume();
        }

        public void Resume()
        {
            pauseId++;
            if (tween != null) tween.Play();
        }
    }
}
