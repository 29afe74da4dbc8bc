// Stands in for the Simple Waypoint System (SWS): a path of child waypoints and a mover that follows it in straight segments.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        // Left empty, the path is the object's children in order.
        public Transform[] waypoints;

        public Vector3[] GetPathPoints()
        {
            List<Vector3> points = new List<Vector3>();
            if (waypoints != null && waypoints.Length > 0)
                foreach (Transform t in waypoints) points.Add(t.position);
            else
                for (int i = 0; i < transform.childCount; i++) points.Add(transform.GetChild(i).position);
            return points.ToArray();
        }
    }

    public class splineMove : MonoBehaviour
    {
        public enum LoopType { none, loop, pingPong }

        public PathManager pathContainer;
        public bool onStart;
        public bool moveToPath;
        public float speed = 5f;
        public LoopType loopType = LoopType.none;
        public AxisConstraint lockPosition = AxisConstraint.None;

        Vector3[] points;
        int next, step;
        bool moving, paused;
        float resumeAt = -1f;

        public bool IsMoving { get { return moving && !paused; } }

        void Start()
        {
            if (onStart) StartMove();
        }

        public void StartMove()
        {
            if (pathContainer == null) { Debug.Log(name + " has no path to move on"); return; }
            points = pathContainer.GetPathPoints();
            paused = false; resumeAt = -1f; step = 1;
            if (moveToPath) next = 0;
            else if (points.Length > 0) { transform.position = Locked(transform.position, points[0]); next = 1; }
            moving = points.Length > next;
        }

        // Pauses the move; a positive time resumes it after that many scaled seconds.
        public void Pause(float seconds = 0f)
        {
            paused = true;
            resumeAt = seconds > 0f ? Time.time + seconds : -1f;
        }

        public void Resume() { paused = false; resumeAt = -1f; }

        public void Stop() { moving = false; paused = false; resumeAt = -1f; }

        void Update()
        {
            if (paused && resumeAt >= 0f && Time.time >= resumeAt) Resume();
            if (!moving || paused) return;
            float left = speed * Time.deltaTime;
            for (int guard = 0; left > 0f && moving && guard <= 2 * points.Length; guard++)
            {
                Vector3 pos = transform.position;
                Vector3 to = Locked(pos, points[next]) - pos;
                float length = to.magnitude;
                if (length > 0f) transform.rotation = Quaternion.LookRotation(to);
                if (length > left) { transform.position = pos + to * (left / length); return; }
                transform.position = pos + to;
                left -= length;
                Advance();
            }
        }

        void Advance()
        {
            if (next + step >= 0 && next + step < points.Length) { next += step; return; }
            if (loopType == LoopType.loop && points.Length > 1)
            {
                transform.position = Locked(transform.position, points[0]);
                next = 1;
            }
            else if (loopType == LoopType.pingPong && points.Length > 1)
            {
                step = -step;
                next += step;
            }
            else moving = false;
        }

        // The target with the locked axes kept at their current values.
        Vector3 Locked(Vector3 current, Vector3 target)
        {
            if ((lockPosition & AxisConstraint.X) != 0) target.x = current.x;
            if ((lockPosition & AxisConstraint.Y) != 0) target.y = current.y;
            if ((lockPosition & AxisConstraint.Z) != 0) target.z = current.z;
            return target;
        }
    }
}
