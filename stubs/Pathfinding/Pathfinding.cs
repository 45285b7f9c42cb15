// Stand-in for the A* Pathfinding Project: a small node graph that the scene lays over the floors
// (walkable and blocked nodes, areas of connected nodes), nearest-node queries, A* search, and an
// AIPath agent that follows the found path at maxSpeed while canMove.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pathfinding
{
    public class GraphNode
    {
        public Vector3 position;
        public bool Walkable;
        public uint Area;
        internal readonly List<GraphNode> links = new List<GraphNode>();
    }
    public struct NNInfo
    {
        public GraphNode node;
        public Vector3 position;
    }
    public class NNConstraint
    {
        internal bool walkableOnly;
        public static NNConstraint Default => new NNConstraint { walkableOnly = true };
    }
    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
    }
    public static class PathUtilities
    {
        public static bool IsPathPossible(GraphNode a, GraphNode b) => a.Walkable && b.Walkable && a.Area == b.Area;
    }

    public class AstarPath : MonoBehaviour
    {
        public static AstarPath active;
        public readonly List<GraphNode> nodes = new List<GraphNode>();
        void Awake() { active = this; }

        /// <summary>Scene set-up: a grid of nodes; walkable(p) decides each; neighbours link in 8 directions.</summary>
        public void AddGrid(Vector3 origin, int countX, int countZ, float spacing, Func<Vector3, bool> walkable)
        {
            var grid = new GraphNode[countX, countZ];
            for (int x = 0; x < countX; x++)
                for (int z = 0; z < countZ; z++)
                {
                    var p = origin + new Vector3(x * spacing, 0, z * spacing);
                    nodes.Add(grid[x, z] = new GraphNode { position = p, Walkable = walkable(p) });
                }
            for (int x = 0; x < countX; x++)
                for (int z = 0; z < countZ; z++)
                    for (int dx = -1; dx <= 1; dx++)
                        for (int dz = -1; dz <= 1; dz++)
                        {
                            int nx = x + dx, nz = z + dz;
                            if ((dx != 0 || dz != 0) && nx >= 0 && nz >= 0 && nx < countX && nz < countZ && grid[x, z].Walkable && grid[nx, nz].Walkable
                                && grid[nx, z].Walkable && grid[x, nz].Walkable)   // no diagonal past a blocked corner
                                grid[x, z].links.Add(grid[nx, nz]);
                        }
            Scan();
        }
        /// <summary>Numbers the areas: walkable nodes linked to each other share one.</summary>
        public void Scan()
        {
            foreach (var n in nodes) n.Area = 0;
            uint area = 0;
            foreach (var n in nodes.Where(n => n.Walkable))
            {
                if (n.Area != 0) continue;
                area++;
                var open = new Stack<GraphNode>(); open.Push(n); n.Area = area;
                while (open.Count > 0) foreach (var m in open.Pop().links) if (m.Area == 0) { m.Area = area; open.Push(m); }
            }
        }
        public NNInfo GetNearest(Vector3 p, NNConstraint c = null)
        {
            var best = nodes.Where(n => c == null || !c.walkableOnly || n.Walkable).OrderBy(n => (n.position - p).sqrMagnitude).FirstOrDefault();
            return new NNInfo { node = best, position = best?.position ?? p };
        }
        public Path FindPath(Vector3 from, Vector3 to)
        {
            var path = new Path();
            var a = GetNearest(from, NNConstraint.Default).node; var b = GetNearest(to, NNConstraint.Default).node;
            if (a == null || b == null || !PathUtilities.IsPathPossible(a, b)) { path.error = true; return path; }
            var g = new Dictionary<GraphNode, float> { [a] = 0 }; var prev = new Dictionary<GraphNode, GraphNode>();
            var open = new PriorityQueue<GraphNode, float>(); open.Enqueue(a, 0);
            while (open.TryDequeue(out var cur, out _))
            {
                if (cur == b) break;
                foreach (var m in cur.links)
                {
                    float cost = g[cur] + Vector3.Distance(cur.position, m.position);
                    if (!g.TryGetValue(m, out float old) || cost < old) { g[m] = cost; prev[m] = cur; open.Enqueue(m, cost + Vector3.Distance(m.position, b.position)); }
                }
            }
            for (var n = b; n != null; n = prev.TryGetValue(n, out var p) ? p : null) path.vectorPath.Insert(0, n.position);
            path.vectorPath.Add(to);
            return path;
        }
    }

    public class AIPath : MonoBehaviour
    {
        public Vector3 destination = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        public bool canMove = true;
        public float maxSpeed = 1, endReachedDistance = 0.2f, rotationSpeed = 360;
        public CharacterController controller;
        Vector3 searched = new Vector3(float.NaN, 0, 0);
        float lastSearch;
        public float repathRate = 0.5f, pickNextWaypointDist = 0.6f;
        List<Vector3> waypoints = new List<Vector3>();
        bool reached;

        public Vector3 steeringTarget => waypoints.Count > 0 ? waypoints[0] : transform.position;
        public Vector3 simulatedPosition { get => transform.position; set => transform.position = value; }
        public Vector3 GetFeetPosition() => transform.position;

        public virtual void OnTargetReached() { }
        protected virtual void OnPathComplete(Path newPath) { waypoints = newPath.vectorPath.ToList(); reached = false; }

        protected virtual void Update()
        {
            if (float.IsInfinity(destination.x) || AstarPath.active == null) return;
            // A new destination is searched at once; a kept one again every repathRate while it is not reached.
            if (float.IsNaN(searched.x) || Vector3.Distance(searched, destination) > 0.1f
                || Time.time - lastSearch >= repathRate && Flat(destination - GetFeetPosition()).magnitude > endReachedDistance)
            {
                searched = destination; lastSearch = Time.time;
                // The search runs synchronously here, and the path is used in the same frame. The
                // real AIPath requests it through a Seeker and gets it back later in a callback.
                var p = AstarPath.active.FindPath(GetFeetPosition(), destination);
                if (!p.error) OnPathComplete(p);
            }
            Vector3 pos = GetFeetPosition(); Quaternion rot = transform.rotation;
            if (canMove)
            {
                float step = maxSpeed * Time.deltaTime;
                while (waypoints.Count > 1 && Flat(waypoints[0] - pos).magnitude < pickNextWaypointDist) waypoints.RemoveAt(0);
                if (waypoints.Count > 0)
                {
                    Vector3 d = Flat(waypoints[0] - pos);
                    Vector3 move = d.magnitude <= step ? d : d.normalized * step;
                    if (d.sqrMagnitude > 1e-6f) rot = Quaternion.RotateTowards(rot, Quaternion.LookRotation(d), rotationSpeed * Time.deltaTime);
                    FinalizeMovement(pos + move, rot);
                }
            }
            if (!reached && waypoints.Count > 0 && Flat(destination - GetFeetPosition()).magnitude <= endReachedDistance)
            {
                reached = true;
                OnTargetReached();
            }
        }
        static Vector3 Flat(Vector3 v) { v.y = 0; return v; }

        public virtual void FinalizeMovement(Vector3 nextPosition, Quaternion nextRotation)
        {
            if (controller != null && controller.enabled) controller.Move(nextPosition - transform.position + Vector3.down * 0.01f);
            else transform.position = nextPosition;
            transform.rotation = nextRotation;
        }
    }
}
