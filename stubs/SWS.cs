// Small working replacement of the SWS waypoint mover (SWS.splineMove), which no registry serves:
// it moves its object from waypoint to waypoint at its speed, round and round, until paused.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float speed = 5;
        int next;
        bool paused;
        float pauseLeft;

        /// <summary>Stops for that many seconds, or until Resume when seconds is 0.</summary>
        public void Pause(float seconds)
        {
            paused = true;
            pauseLeft = seconds;
        }

        public void Resume()
        {
            paused = false;
        }

        void Update()
        {
            if (paused && (pauseLeft <= 0 || (pauseLeft -= Time.deltaTime) > 0)) return;
            paused = false;
            if (waypoints == null || waypoints.Length == 0) return;
            Vector3 from = transform.position, to = waypoints[next];
            float step = speed * Time.deltaTime, left = Vector3.Distance(from, to);
            if (left > step)
            {
                transform.position = from + (to - from) * (step / left);
                return;
            }
            transform.position = to;
            next = (next + 1) % waypoints.Length;
        }
    }
}
