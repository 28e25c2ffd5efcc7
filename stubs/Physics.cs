// Stand-in for the engine's physics: gravity, velocity, box overlap messages, ray and sphere
// queries. Boxes are compared as world-space boxes; there is no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        /// <summary>
        /// Mass plays no part in this stub: the result is added straight to velocity. In Unity, the
        /// Force and Impulse modes divide by the body's mass.
        /// </summary>
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
        {
            Vector3 from = position - new Vector3(0, upwardsModifier, 0);
            Vector3 d = transform.position - from;
            float falloff = radius > 0 ? Mathf.Clamp01(1 - d.magnitude / radius) : 1;
            velocity += d.normalized * force * falloff * (mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Colliders other than boxes count as a single point at the object's position in this
        /// stub. In Unity, each collider type keeps its own shape.
        /// </summary>
        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // A box added to an object with a mesh takes the mesh's bounds.
        internal override void Added()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null && filter.mesh != null)
            {
                center = filter.mesh.bounds.center;
                size = filter.mesh.bounds.size;
            }
        }

        /// <summary>
        /// The box is widened to the axis-aligned world box around its eight turned corners. A
        /// rotated box therefore overlaps more space than in Unity, which tests the rotated box
        /// itself.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        internal static bool[,] ignored = new bool[32, 32];

        // The project's layer collision matrix.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Host.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    if (col != null && col.enabled && !col.destroyed) list.Add(col);
                }
            }
            return list;
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        // One fixed step: bodies move, then pairs that start to touch get their messages.
        internal static void Step()
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                // Only FreezeAll stops a body in this stub, while Unity also honours each
                // single-axis freeze. A moving body is never pushed out of what it overlaps.
                if (rb == null || go.destroyed || !go.activeInHierarchy || rb.isKinematic || rb.constraints == RigidbodyConstraints.FreezeAll) continue;
                rb.velocity += gravity * Time.fixedDeltaTime;
                go.transform.position += rb.velocity * Time.fixedDeltaTime;
            }
            List<Collider> colliders = Colliders();
            Bounds[] bounds = new Bounds[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) bounds[i] = colliders[i].WorldBounds();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            List<Tuple<Collider, Collider>> started = new List<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody a = Body(colliders[i]), b = Body(colliders[j]);
                    if ((a == null && b == null) || a == b || ignored[colliders[i].gameObject.layer, colliders[j].gameObject.layer] || !Overlap(bounds[i], bounds[j])) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(colliders[i], colliders[j]);
                    now.Add(pair);
                    // Only the start of contact is reported. Unlike Unity, no Stay or Exit
                    // messages are ever sent.
                    if (!touching.Contains(pair)) started.Add(pair);
                }
            }
            touching = now;
            // The deepest pair touched first in the step, so its messages go first.
            started.Sort((p, q) => Depth(q).CompareTo(Depth(p)));
            foreach (Tuple<Collider, Collider> pair in started)
            {
                Deliver(pair.Item1, pair.Item2);
                Deliver(pair.Item2, pair.Item1);
            }
        }

        static float Depth(Tuple<Collider, Collider> pair)
        {
            Bounds a = pair.Item1.WorldBounds(), b = pair.Item2.WorldBounds();
            float depth = float.MaxValue;
            for (int axis = 0; axis < 3; axis++) depth = Math.Min(depth, Math.Min(Get(a.max, axis) - Get(b.min, axis), Get(b.max, axis) - Get(a.min, axis)));
            return depth;
        }

        static void Deliver(Collider self, Collider other)
        {
            if (self.destroyed || other.destroyed) return;
            bool trigger = self.isTrigger || other.isTrigger;
            Collision collision = new Collision { gameObject = other.gameObject };
            List<GameObject> receivers = new List<GameObject> { self.gameObject };
            Rigidbody rb = Body(self);
            if (rb != null && rb.gameObject != self.gameObject) receivers.Add(rb.gameObject);
            foreach (GameObject go in receivers)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    // Disabled behaviours get no message in this stub, whereas Unity sends
                    // collision and trigger messages to disabled scripts as well.
                    if (b == null || !b.enabled) continue;
                    if (trigger) Host.Message(b, "OnTriggerEnter", other);
                    else Host.Message(b, "OnCollisionEnter", collision);
                }
            }
        }

        // The nearest collider along the ray; colliders that hold the origin are left out.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Bounds b = c.WorldBounds();
                float near = 0, far = float.MaxValue;
                bool inside = true, miss = false;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Get(origin, axis), dir = Get(d, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
                    if (o < lo || o > hi) inside = false;
                    if (Math.Abs(dir) < 1e-6f)
                    {
                        if (o < lo || o > hi) miss = true;
                        continue;
                    }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || miss || near > far || near >= best) continue;
                best = near;
                hit = new RaycastHit { collider = c };
            }
            return hit.collider != null;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.WorldBounds();
                Vector3 nearest = new Vector3(Math.Max(b.min.x, Math.Min(position.x, b.max.x)), Math.Max(b.min.y, Math.Min(position.y, b.max.y)), Math.Max(b.min.z, Math.Min(position.z, b.max.z)));
                if ((nearest - position).magnitude <= radius) list.Add(c);
            }
            return list.ToArray();
        }
    }
}
