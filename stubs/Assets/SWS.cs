// Stand-in for the Simple Waypoint System asset (not the asset's code): a path of waypoints and
// splineMove, which starts on Start and moves its object from waypoint to waypoint at its speed,
// in a straight line, and from the last one on to the first again.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        public int startPoint;
        public bool reverse;
        private int target;
        private bool moving, paused;

        private int Count => pathContainer.waypoints.Length;

        void Start()
        {
            StartMove();
        }

        private Transform Waypoint(int index)
        {
            return pathContainer.waypoints[reverse ? Count - 1 - index : index];
        }

        public void StartMove()
        {
            if (pathContainer == null)
            {
                return;
            }
            transform.position = Waypoint(startPoint).position;
            target = (startPoint + 1) % Count;
            moving = true;
            paused = false;
        }

        public void SetPath(PathManager path)
        {
            pathContainer = path;
            StartMove();
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        void Update()
        {
            if (!moving || paused)
            {
                return;
            }
            Vector3 goal = Waypoint(target).position;
            float distance = Vector3.Distance(transform.position, goal);
            float step = speed * Time.deltaTime;
            if (step < distance)
            {
                transform.position = transform.position + (goal - transform.position) * (step / distance);
                return;
            }
            transform.position = goal;
            target = (target + 1) % Count;
        }
    }
}
