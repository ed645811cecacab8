// Part of the stand-in for the Unity engine: a plain stand-in for the physics engine, with colliders,
// ray casts, box checks, the character controller's moves and trigger events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Tests rays and boxes against the axis-aligned bounds of live colliders, or against the
    /// triangles of a mesh collider. A character controller moves one axis at a time against the
    /// solid boxes it did not already overlap. Triggers compares the controller and trigger
    /// overlaps found on this call with those kept in Scene.touching, and sends enter and exit
    /// messages for the differences.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        public virtual Bounds bounds { get { return default(Bounds); } }

        // The distance along the ray to where it enters the collider; a ray that starts inside a box does not hit it.
        internal virtual bool Hit(Ray r, out float t)
        {
            Bounds b = bounds;
            float far = float.MaxValue;
            t = 0;
            if (b.Contains(r.origin)) { return false; }
            for (int a = 0; a < 3; a++)
            {
                float o = r.origin[a], d = r.direction[a];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < b.min[a] || o > b.max[a]) { return false; }
                    continue;
                }
                float t1 = (b.min[a] - o) / d, t2 = (b.max[a] - o) / d;
                t = Math.Max(t, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return t <= far;
        }

        internal virtual bool Overlaps(Bounds box)
        {
            return bounds.Intersects(box);
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                return Bounds.Around(Enumerable.Range(0, 8).Select(i => transform.TransformPoint(
                    center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)))));
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        Vector3[] World()
        {
            return sharedMesh.vertices.Select(transform.TransformPoint).ToArray();
        }

        IEnumerable<Vector3[]> Triangles()
        {
            Vector3[] v = World();
            int[] t = sharedMesh.triangles;
            for (int i = 0; i + 2 < t.Length; i += 3) { yield return new[] { v[t[i]], v[t[i + 1]], v[t[i + 2]] }; }
        }

        public override Bounds bounds { get { return Bounds.Around(World()); } }

        internal override bool Hit(Ray r, out float t)
        {
            t = float.MaxValue;
            foreach (Vector3[] tri in Triangles())
            {
                Vector3 e1 = tri[1] - tri[0], e2 = tri[2] - tri[0], p = Vector3.Cross(r.direction, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-9f) { continue; }
                Vector3 s = r.origin - tri[0], q = Vector3.Cross(s, e1);
                float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(r.direction, q) / det, d = Vector3.Dot(e2, q) / det;
                if (u >= 0 && v >= 0 && u + v <= 1 && d >= 0 && d < t) { t = d; }
            }
            return t < float.MaxValue;
        }

        // Separating axes: the box's three, the triangle's normal and the nine crossings of their edges.
        internal override bool Overlaps(Bounds box)
        {
            Vector3[] units = { Vector3.right, Vector3.up, Vector3.forward };
            foreach (Vector3[] tri in Triangles())
            {
                Vector3[] v = tri.Select(p => p - box.center).ToArray();
                Vector3[] edges = { v[1] - v[0], v[2] - v[1], v[0] - v[2] };
                IEnumerable<Vector3> axes = units.Append(Vector3.Cross(edges[0], edges[1]))
                    .Concat(units.SelectMany(u => edges.Select(e => Vector3.Cross(u, e))));
                if (axes.All(a => !Separates(a, v, box.extents))) { return true; }
            }
            return false;
        }

        static bool Separates(Vector3 a, Vector3[] v, Vector3 e)
        {
            float r = e.x * Math.Abs(a.x) + e.y * Math.Abs(a.y) + e.z * Math.Abs(a.z);
            float[] p = v.Select(x => Vector3.Dot(x, a)).ToArray();
            return p.Min() > r || p.Max() < -r;
        }
    }

    // A box of height 2 and radius 0.5 around its position.
    public class CharacterController : Collider
    {
        public Vector3 velocity;

        public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(1, 2, 1)); } }

        // Each axis in turn stops where it would run into a solid collider that it did not overlap before.
        public void Move(Vector3 motion)
        {
            // Unity's controller is a capsule that returns CollisionFlags and climbs steps and
            // slopes. This one returns nothing and only clamps each axis against boxes.
            Vector3 start = transform.position, pos = start;
            Bounds before = bounds;
            List<Bounds> solids = Scene.Live<Collider>().Where(c => c.Live && !c.isTrigger && !transform.Tree().Contains(c.transform)).Select(c => c.bounds).Where(b => !b.Intersects(before)).ToList();
            for (int a = 0; a < 3; a++)
            {
                Bounds me = new Bounds(pos, before.size);
                float m = motion[a];
                foreach (Bounds b in solids.Where(b => Enumerable.Range(0, 3).All(i => i == a || (me.min[i] < b.max[i] - 1e-4f && b.min[i] < me.max[i] - 1e-4f))))
                {
                    if (m > 0 && b.min[a] >= me.max[a] - 1e-4f) { m = Math.Min(m, Math.Max(0, b.min[a] - me.max[a])); }
                    if (m < 0 && b.max[a] <= me.min[a] + 1e-4f) { m = Math.Max(m, Math.Min(0, b.max[a] - me.min[a])); }
                }
                pos[a] += m;
            }
            transform.position = pos;
            velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        // The nearest live collider on a layer in the mask (by default every layer but 2) within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = ~(1 << 2))
        {
            Ray r = new Ray(origin, direction);
            hit = default(RaycastHit);
            foreach (Collider c in Scene.Live<Collider>())
            {
                if (c.Live && (layerMask & 1 << c.gameObject.layer) != 0 && c.Hit(r, out float t) && t <= maxDistance && (hit.collider == null || t < hit.distance))
                {
                    hit = new RaycastHit { collider = c, point = r.origin + r.direction * t, distance = t };
                }
            }
            return hit.collider != null;
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents)
        {
            Bounds box = new Bounds(center, halfExtents * 2);
            return Scene.Live<Collider>().Any(c => c.Live && c.Overlaps(box));
        }

        // Runs OnTriggerEnter and OnTriggerExit where a character controller starts or stops overlapping a trigger.
        internal static void Triggers()
        {
            // Unity also sends OnTriggerStay and tells the scripts on both colliders. Here only
            // the trigger's own scripts hear enter and exit, and only for character controllers.
            List<Collider> live = Scene.Live<Collider>().Where(c => c.Live).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(live.OfType<CharacterController>()
                .SelectMany(cc => live.Where(t => t.isTrigger && t.bounds.Intersects(cc.bounds)).Select(t => ((Collider)cc, t))));
            foreach ((Collider cc, Collider t) in now.Except(Scene.touching).ToList()) { Tell(t, "OnTriggerEnter", cc); }
            foreach ((Collider cc, Collider t) in Scene.touching.Except(now).ToList()) { Tell(t, "OnTriggerExit", cc); }
            Scene.touching = now;
        }

        static void Tell(Collider trigger, string message, Collider other)
        {
            if (trigger.destroyed) { return; }
            foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) { Scene.Send(b, message, other); }
        }
    }
}
