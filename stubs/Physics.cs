// Stand-in for Unity's physics and navigation: box colliders, ray casts and sphere overlaps,
// rigidbodies, and a NavMeshAgent that walks straight lines (there is no navmesh here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An axis-aligned box of the given size round its transform, on its object's layer.
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        internal Vector3 min { get { return transform.position - size / 2; } }
        internal Vector3 max { get { return transform.position + size / 2; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Host.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components).OfType<Collider>().ToList();
        }

        // The nearest box along the ray within maxDistance; a box the ray starts in is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders(layerMask))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (origin[i] < c.min[i] || origin[i] > c.max[i]) far = float.NegativeInfinity;
                        continue;
                    }
                    float a = (c.min[i] - origin[i]) / d[i], b = (c.max[i] - origin[i]) / d[i];
                    if (a > b) (a, b) = (b, a);
                    if (a > near)
                    {
                        near = a;
                        normal = Vector3.zero;
                        normal[i] = d[i] > 0 ? -1 : 1;
                    }
                    far = Math.Min(far, b);
                }
                if (near >= 0 && near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * near, normal = normal };
                }
            }
            return hitInfo.collider != null;
        }

        // Boxes within radius of the position.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                Vector3 closest = new Vector3(Math.Clamp(position.x, c.min.x, c.max.x), Math.Clamp(position.y, c.min.y, c.max.y), Math.Clamp(position.z, c.min.z, c.max.z));
                return Vector3.Distance(closest, position) <= radius;
            }).ToArray();
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
        }
    }

    // Moves straight toward its destination at speed, facing where it moves, and stops once
    // closer than stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity;
        Vector3 target;
        bool hasPath;
        bool stopped;

        public Vector3 destination
        {
            get { return target; }
            set { target = value; hasPath = true; }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        // Halts the agent until Resume or its object is activated again.
        public void Stop()
        {
            stopped = true;
        }

        public void Resume()
        {
            stopped = false;
        }

        void OnEnable()
        {
            stopped = false;
            hasPath = false;
        }

        void Update()
        {
            velocity = Vector3.zero;
            if (stopped || !hasPath || remainingDistance < stoppingDistance) return;
            Vector3 step = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime) - transform.position;
            transform.position += step;
            velocity = step / Time.deltaTime;
            step.y = 0;
            if (step.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(step);
        }
    }
}
