/*
 * CreatePath stores, per tracker, the waypoints with the running distance to each one, counting
 * the leg from the last waypoint back to the first. GetRoutePosition wraps a distance onto that
 * loop, finds its leg and interpolates along it; GetRoutePoint samples 0.1 further on for the
 * direction. A tracker needs CreatePath before the other calls, since they index paths by it.
 */
using System.Collections.Generic;
using UnityEngine;

// The circuit of the track: each tracker gets its own closed route through the waypoints it was given.
public class WaypointCircuit : MonoBehaviour
{
    public struct RoutePoint
    {
        public Vector3 position;
        public Vector3 direction;

        public RoutePoint(Vector3 position, Vector3 direction)
        {
            this.position = position;
            this.direction = direction;
        }
    }

    class Path
    {
        public Transform[] points;
        public float[] distances;
        public float length;
    }

    private Dictionary<WaypointProgressTracker, Path> paths = new Dictionary<WaypointProgressTracker, Path>();

    public void CreatePath(WaypointProgressTracker tracker, List<Transform> waypoints)
    {
        Path path = new Path();
        path.points = waypoints.ToArray();
        // Points A, B, C with legs 10, 20 and 30 give distances 0, 10, 30, 60 and length 60.
        path.distances = new float[path.points.Length + 1];
        for (int i = 0; i < path.points.Length; i++)
        {
            path.distances[i] = path.length;
            path.length += (path.points[(i + 1) % path.points.Length].position - path.points[i].position).magnitude;
        }
        path.distances[path.points.Length] = path.length;
        paths[tracker] = path;
    }

    public Transform[] Waypoints(WaypointProgressTracker tracker)
    {
        return paths[tracker].points;
    }

    public RoutePoint GetRoutePoint(WaypointProgressTracker tracker, float dist)
    {
        Vector3 p1 = GetRoutePosition(tracker, dist);
        Vector3 p2 = GetRoutePosition(tracker, dist + 0.1f);
        return new RoutePoint(p1, (p2 - p1).normalized);
    }

    public Vector3 GetRoutePosition(WaypointProgressTracker tracker, float dist)
    {
        Path path = paths[tracker];
        // A single point, or points all at one place, give length 0 and return the circuit's own
        // position.
        if (path.length <= 0)
            return transform.position;
        // With length 60, 70 becomes 10 and -5 becomes 55.
        dist = Mathf.Repeat(dist, path.length);
        int i = 0;
        while (path.distances[i + 1] < dist)
            i++;
        Vector3 a = path.points[i].position;
        Vector3 b = path.points[(i + 1) % path.points.Length].position;
        return Vector3.Lerp(a, b, Mathf.InverseLerp(path.distances[i], path.distances[i + 1], dist));
    }
}
