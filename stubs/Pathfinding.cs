// A small replacement for the A* Pathfinding Project's Seeker and Path, not that package's code:
// the Seeker finds the shortest way (Dijkstra) over the scene's Map, each walkable distance both ways.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new();
    }

    public class Seeker : MonoBehaviour
    {
        public Map map;

        /// <summary>
        /// The callback runs before StartPath returns, unlike the package's Seeker, which queues
        /// the path and calls back once it is calculated, usually in a later frame.
        /// </summary>
        public void StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Dictionary<Transform, float> cost = map.nodes.ToDictionary(n => n, n => float.PositiveInfinity);
            Dictionary<Transform, Transform> previous = new();
            Transform from = Nearest(start), to = Nearest(end);
            cost[from] = 0;
            for (List<Transform> open = map.nodes.ToList(); open.Count > 0;)
            {
                Transform node = open.OrderBy(n => cost[n]).First();
                open.Remove(node);
                foreach (WalkableDistance d in map.distances.Where(d => d.left == node || d.right == node))
                {
                    Transform next = d.left == node ? d.right : d.left;
                    float through = cost[node] + (next.position - node.position).magnitude;
                    if (through < cost[next])
                    {
                        cost[next] = through;
                        previous[next] = node;
                    }
                }
            }
            Path path = new Path { error = float.IsInfinity(cost[to]) };
            for (Transform n = to; n != null; n = previous.GetValueOrDefault(n))
                path.vectorPath.Insert(0, n.position);
            path.vectorPath.Add(end);
            callback(path);
        }

        Transform Nearest(Vector3 position) => map.nodes.OrderBy(n => (n.position - position).sqrMagnitude).First();
    }
}
