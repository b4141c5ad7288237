// Stand-in for Simple Waypoint System: a path of waypoints and a mover that walks along it at its
// speed, with Pause (for some seconds, or until Resume), Resume and an event at the path's end.
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        public UnityEvent pathEnd = new UnityEvent();

        private int m_target = -1;
        private bool m_paused;
        private float m_resumeAt = -1;

        public void StartMove()
        {
            m_paused = false;
            transform.position = pathContainer.waypoints[0].position;
            m_target = 1;
        }

        public void Pause(float seconds = 0)
        {
            m_paused = true;
            m_resumeAt = seconds > 0 ? Time.time + seconds : -1;
        }

        public void Resume() { m_paused = false; }

        private void Update()
        {
            if (m_paused && m_resumeAt >= 0 && Time.time >= m_resumeAt) m_paused = false;
            if (m_paused || m_target < 0) return;
            float step = speed * Time.deltaTime;
            while (m_target >= 0 && step > 0)
            {
                Vector3 goal = pathContainer.waypoints[m_target].position;
                float d = Vector3.Distance(transform.position, goal);
                transform.position = Vector3.MoveTowards(transform.position, goal, step);
                step -= d;
                if (step < 0) break;
                if (++m_target >= pathContainer.waypoints.Length) { m_target = -1; pathEnd.Invoke(); }
            }
        }
    }
}
