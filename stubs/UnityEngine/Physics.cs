// Stands in for Unity 4's physics (Physics, Rigidbody, colliders, collisions, raycasts). Written from
// the game's calls and the documented behaviour, not from Unity's code. A plain stand-in: colliders
// are axis-aligned boxes (scale counts, rotation does not), contacts push out along the shallowest
// axis without bounce, resting bodies lose sliding and spin to friction and then sleep.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has Acceleration and VelocityChange, which this stub lacks.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Physics
    {
        /// <summary>Gravity applied to every body with useGravity; Engine.Reset sets (0, -9.81, 0).</summary>
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        const float Touch = 0.01f;          // gap still counted as touching
        const float SleepSpeed = 0.14f;     // below this (and spin below it) a resting body is still
        const int SleepSteps = 10;          // still steps before it sleeps

        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(new PairComparer());
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(new PairComparer());

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) ignored.Add((collider1, collider2));
            else ignored.Remove((collider1, collider2));
        }

        /// <summary>Nearest enabled collider of an active object hit by the ray within distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (Collider c in Colliders())
            {
                if (c.gameObject.layer == 2) continue;   // Ignore Raycast layer
                float[] cen, half;
                c.Box(out cen, out half);
                float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float lo = cen[k] - half[k], hi = cen[k] + half[k];
                    if (Math.Abs(d[k]) < 1e-9f) { miss = o[k] < lo || o[k] > hi; continue; }
                    float t1 = (lo - o[k]) / d[k], t2 = (hi - o[k]) / d[k];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > tIn) tIn = t1;
                    if (t2 < tOut) tOut = t2;
                    miss = tIn > tOut;
                }
                if (miss || tIn < 0f || tIn > distance || (found && tIn >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = ray.GetPoint(tIn), distance = tIn, collider = c };
                found = true;
            }
            return found;
        }

        /// <summary>One physics step, called by the engine once per frame with dt = Time.deltaTime.</summary>
        internal static void Simulate(float dt)
        {
            // Unity advances physics in fixed steps of Time.fixedDeltaTime, so one frame may run
            // several steps or none. This stub runs exactly one step per call with the frame's own
            // dt, and does nothing for a zero or negative dt.
            if (dt <= 0f) return;
            List<Collider> cols = Colliders();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                Rigidbody rb = (Rigidbody)o;
                rb.Integrate(dt);
                bodies.Add(rb);
            }

            var now = new HashSet<(Collider, Collider)>(new PairComparer());
            var events = new List<Collision[]>();
            Rigidbody[] dynamic = cols.ConvertAll(Dynamic).ToArray();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider ci = cols[i], cj = cols[j];
                    Rigidbody a = dynamic[i], b = dynamic[j];
                    if ((a == null && b == null) || ReferenceEquals(a, b) || ignored.Contains((ci, cj))) continue;
                    bool awake = (a != null && !a.sleeping) || (b != null && !b.sleeping);
                    if (!awake)
                    {
                        if (contacts.Contains((ci, cj))) now.Add((ci, cj));   // still touching, no news
                        continue;
                    }
                    Collision[] pair = Contact(ci, cj, a, b);
                    if (pair == null) continue;
                    now.Add((ci, cj));
                    events.Add(pair);
                }
            }

            // Friction for resting bodies, then sleep once still for a few steps.
            float keep = Math.Max(0f, 1f - 5f * dt);
            foreach (Rigidbody rb in bodies)
            {
                if (rb.sleeping || rb.isKinematic) continue;
                if (!rb.grounded) { rb.still = 0; continue; }
                rb.v = new Vector3(rb.v.x * keep, rb.v.y, rb.v.z * keep);
                rb.w = rb.w * keep;
                if (rb.v.magnitude < SleepSpeed && rb.w.magnitude < SleepSpeed) rb.still++;
                else rb.still = 0;
                if (rb.still >= SleepSteps) rb.Sleep();
            }

            // Unity also sends OnCollisionExit when a contact ends. This stub only swaps in the
            // new contact set, so a pair that drops out of it sends nothing.
            HashSet<(Collider, Collider)> before = contacts;
            contacts = now;
            foreach (Collision[] pair in events)
            {
                Collider ci = pair[1].collider, cj = pair[0].collider;
                bool enter = !before.Contains((ci, cj));
                Rigidbody a = Dynamic(ci), b = Dynamic(cj);
                if (!enter && (a == null || a.sleeping) && (b == null || b.sleeping)) continue;   // sleeping: no Stay
                string message = enter ? "OnCollisionEnter" : "OnCollisionStay";
                ci.gameObject.SendMessage(message, pair[0], SendMessageOptions.DontRequireReceiver);
                cj.gameObject.SendMessage(message, pair[1], SendMessageOptions.DontRequireReceiver);
            }
        }

        // Tests two colliders, at least one on an awake body; pushes apart and returns the Collision each
        // side sees ([0] for ci, describing cj; [1] for cj), or null when they don't touch.
        static Collision[] Contact(Collider ci, Collider cj, Rigidbody a, Rigidbody b)
        {
            float[] ca, ha, cb, hb;
            ci.Box(out ca, out ha);
            cj.Box(out cb, out hb);
            float[] pa = Previous(ca, a), pb = Previous(cb, b);
            for (int k = 0; k < 3; k++)
                if (ha[k] + hb[k] - Math.Abs(ca[k] - cb[k]) < -Touch) return null;
            // Shallowest axis; two bodies only push sideways, so dice don't stack.
            int axis = -1;
            float depthAlong = 0f;
            for (int k = 0; k < 3; k++)
            {
                if (a != null && b != null && k == 1) continue;
                float depth = ha[k] + hb[k] - Side(pa[k] - pb[k]) * (ca[k] - cb[k]);
                if (axis < 0 || depth < depthAlong) { axis = k; depthAlong = depth; }
            }
            float[] n = new float[3];
            n[axis] = Side(pa[axis] - pb[axis]);   // toward ci
            Vector3 normal = V(n);

            Vector3 va = a != null ? a.v : Vector3.zero, vb = b != null ? b.v : Vector3.zero;
            Vector3 relative = va - vb;
            float ia = a != null ? 1f / a.mass : 0f, ib = b != null ? 1f / b.mass : 0f;
            if (depthAlong > 0f)
            {
                Vector3 push = normal * (depthAlong / (ia + ib));
                if (a != null) { a.transform.position += push * ia; if (a.sleeping) a.Wake(); }
                if (b != null) { b.transform.position -= push * ib; if (b.sleeping) b.Wake(); }
            }
            float vn = Vector3.Dot(relative, normal);
            if (vn < 0f)
            {
                Vector3 impulse = normal * (-vn / (ia + ib));
                if (a != null) { a.v += impulse * ia; if (a.sleeping) a.Wake(); }
                if (b != null) { b.v -= impulse * ib; if (b.sleeping) b.Wake(); }
            }
            if (a != null && normal.y > 0.7f) a.grounded = true;
            if (b != null && normal.y < -0.7f) b.grounded = true;

            // A point on the contact face: the middle of the overlap, on cj's face toward ci.
            float[] p = new float[3];
            for (int k = 0; k < 3; k++)
                p[k] = (Math.Max(ca[k] - ha[k], cb[k] - hb[k]) + Math.Min(ca[k] + ha[k], cb[k] + hb[k])) / 2f;
            p[axis] = cb[axis] + n[axis] * hb[axis];
            Vector3 point = V(p);
            return new[]
            {
                new Collision(cj, relative, point, normal),
                new Collision(ci, -relative, point, -normal)
            };
        }

        static float Side(float d) { return d < 0f ? -1f : 1f; }

        // The box centre before this step's move, so a fast body is pushed back to the side it came from.
        static float[] Previous(float[] c, Rigidbody rb)
        {
            if (rb == null) return c;
            Vector3 moved = rb.transform.position - rb.previous;
            return new[] { c[0] - moved.x, c[1] - moved.y, c[2] - moved.z };
        }

        static Rigidbody Dynamic(Collider c)
        {
            Rigidbody rb = c.attachedRigidbody;
            return rb != null && !rb.isKinematic ? rb : null;
        }

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
                if (((Collider)o).enabled) list.Add((Collider)o);
            return list;
        }

        internal static Vector3 V(float[] a) { return new Vector3(a[0], a[1], a[2]); }

        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q)
            {
                return (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2))
                    || (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;

        internal Vector3 v, w, previous;
        internal bool sleeping, grounded;
        internal int still;
        Vector3 force, torque;

        public Vector3 velocity { get { return v; } set { v = value; Wake(); } }

        public bool IsSleeping() { return sleeping; }
        public void Sleep() { v = Vector3.zero; w = Vector3.zero; sleeping = true; }

        /// <summary>Force: F * dt / mass at the next step; Impulse: F / mass now. Ignored on an inactive object.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!gameObject.activeInHierarchy) return;
            Wake();
            if (mode == ForceMode.Impulse) v += force / mass;
            else this.force += force;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.TransformDirection(force), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!gameObject.activeInHierarchy) return;
            Wake();
            // Unity turns torque into spin through the body's inertia tensor. This stub divides by
            // mass instead, here and in Integrate, so a given torque gives a different spin than
            // in Unity.
            if (mode == ForceMode.Impulse) w += torque / mass;
            else this.torque += torque;
        }

        internal void Wake() { sleeping = false; still = 0; }

        // Gravity and forces, light damping, then move and turn.
        internal void Integrate(float dt)
        {
            grounded = false;
            previous = transform.position;
            if (sleeping || isKinematic) { force = torque = Vector3.zero; return; }
            Vector3 acc = force / mass;
            if (useGravity) acc += Physics.gravity;
            float damp = Math.Max(0f, 1f - 0.05f * dt);
            // In Unity, drag (default 0) slows velocity and angularDrag (default 0.05) slows spin.
            // This stub damps both with 0.05, so a free body loses speed where Unity's defaults
            // would keep it.
            v = (v + acc * dt) * damp;
            w = (w + torque / mass * dt) * damp;
            force = torque = Vector3.zero;
            transform.position = previous + v * dt;
            float speed = w.magnitude;
            if (speed > 1e-6f)
            {
                Quaternion turn = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed);
                Quaternion q = turn * transform.rotation;
                float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                transform.rotation = new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>
        /// Unity also finds a Rigidbody on a parent object. This stub looks only at the collider's
        /// own object.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 HalfSize(Vector3 scale) { return scale * 0.5f; }

        // World axis-aligned box: centre from position + scaled centre, half size from the scaled size.
        internal void Box(out float[] centre, out float[] half)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(LocalCenter, s);
            Vector3 h = HalfSize(s);
            centre = new[] { c.x, c.y, c.z };
            half = new[] { Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z) };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 HalfSize(Vector3 scale) { return Vector3.Scale(size, scale) * 0.5f; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 HalfSize(Vector3 scale)
        {
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            return new Vector3(r, r, r);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        /// <summary>Points toward the body receiving the message.</summary>
        public Vector3 normal { get; internal set; }
    }

    /// <summary>What one side of a contact sees: the other object, and the contact.</summary>
    public class Collision
    {
        internal Collision(Collider other, Vector3 relativeVelocity, Vector3 point, Vector3 normal)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
            // Unity can report several contact points for one collision. This stub always gives
            // exactly one.
            contacts = new[] { new ContactPoint { point = point, normal = normal } };
        }

        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform
        {
            get
            {
                if (collider == null) return null;
                Rigidbody rb = collider.attachedRigidbody;
                return rb != null ? rb.transform : collider.transform;
            }
        }
    }
}
