// Stand-in for the Unity engine's physics and cameras (Rigidbody, Collider and its shapes, Physics, Ray, RaycastHit,
// Collision, ContactPoint, Camera): plain, not a solver. A non-kinematic Rigidbody moves by its velocity each fixed
// step, with drag (and gravity down to the height it rested at: the pitch holds it). Raycasts hit colliders, triggers
// too, by simple bounds (a sphere for SphereCollider, an axis-aligned box around the transform for the others). After
// moving the bodies, each fixed step finds the colliders that touch, in the plane of the pitch (a circle for a sphere,
// the box's rectangle for the others; a collider whose centre is above the other's top, as a body over the ground, does
// not touch it), where one of the two has a Rigidbody: a trigger sends OnTriggerEnter/OnTriggerExit to both objects'
// scripts as the touch begins and ends; two solid colliders, one of them on a non-kinematic body, send OnCollisionEnter
// and OnCollisionExit, and are pushed apart: two bodies exchange their velocities along the line of their centres
// (equal masses), a body against anything else has its velocity along the normal reflected.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, VelocityChange = 2, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal, Collide }

    /// <summary>Of mass 1 and angular drag 0.05, under gravity.</summary>
    public class Rigidbody : Component
    {
        bool kinematic;
        internal float? restHeight;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float maxAngularVelocity { get; set; }
        public bool freezeRotation { get; set; }
        public bool isKinematic { get { return kinematic; } set { kinematic = value; restHeight = null; } }

        public Rigidbody() { maxAngularVelocity = 7f; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (kinematic) return;
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force:
                case ForceMode.Acceleration: velocity += force * dt; break;
                default: velocity += force; break;
            }
        }

        internal void Step(float dt)
        {
            if (kinematic) return;
            if (restHeight == null) restHeight = transform.position.y;
            Vector3 v = velocity;
            v.y -= 9.81f * dt;
            v *= Math.Max(0f, 1f - dt * drag);
            Vector3 p = transform.position + v * dt;
            if (p.y < restHeight.Value) { p.y = restHeight.Value; if (v.y < 0) v.y = 0; }
            velocity = v;
            transform.position = p;
            Vector3 w = Vector3.ClampMagnitude(angularVelocity * Math.Max(0f, 1f - dt * 0.05f), maxAngularVelocity);
            angularVelocity = w;
            if (w.sqrMagnitude > 1e-12f && !freezeRotation)
                transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        /// <summary>An axis-aligned box around the transform, of the shape's size.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Size); } }
        internal virtual Vector3 Size { get { return transform.lossyScale; } }

        internal virtual bool Hit(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance) && distance > 0f; }
        /// <summary>The rigidbody of the collider's object, if it has one.</summary>
        internal Rigidbody Body { get { return gameObject.components.OfType<Rigidbody>().FirstOrDefault(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }
        public BoxCollider() { size = Vector3.one; }
        internal override Vector3 Size { get { return Abs(Vector3.Scale(size, transform.lossyScale)); } }
        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; }
        public SphereCollider() { radius = 0.5f; }
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override Vector3 Size { get { return Vector3.one * (2f * WorldRadius); } }
        internal override bool Hit(Ray ray, out float distance)
        {
            Vector3 oc = ray.origin - bounds.center;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            float disc = b * b - c;
            distance = 0f;
            if (disc < 0f) return false;
            float s = (float)Math.Sqrt(disc), t = -b - s;
            if (t < 0f) t = -b + s;
            if (t < 0f) return false;
            distance = t;
            return c > 0f;
        }
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Ray(Vector3 origin, Vector3 direction) : this() { this.origin = origin; this.direction = direction; }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; }
        internal ContactPoint(Vector3 point) { this.point = point; }
    }

    /// <summary>A contact as a script receives it: the other collider, where they touch, and their relative velocity.</summary>
    public class Collision
    {
        public Collider collider { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        internal Collision(Collider collider, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            this.collider = collider; this.contacts = contacts ?? new ContactPoint[0]; this.relativeVelocity = relativeVelocity;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>The pairs of colliders that touched at the last fixed step.</summary>
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void Step(float dt)
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in GameObject.SceneObjects())
                if (go.activeInHierarchy)
                {
                    foreach (Rigidbody rb in go.components.OfType<Rigidbody>().ToList()) rb.Step(dt);
                    colliders.AddRange(go.components.OfType<Collider>());
                }
            Rigidbody[] bodies = colliders.Select(c => c.Body).ToArray();
            var now = new HashSet<Tuple<Collider, Collider>>();
            var messages = new List<Action>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (a.gameObject == b.gameObject || (ra == null && rb == null)) continue;
                    if (!trigger && !Moves(ra) && !Moves(rb)) continue;
                    Vector3 normal, point;
                    float depth;
                    if (!Touch(a, b, out normal, out depth, out point)) continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (!trigger) Respond(ra, rb, normal, depth);
                    if (!touching.Contains(pair)) messages.Add(Message(a, b, trigger, "Enter", point));
                }
            foreach (Tuple<Collider, Collider> pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    messages.Add(Message(pair.Item1, pair.Item2, pair.Item1.isTrigger || pair.Item2.isTrigger, "Exit", pair.Item1.bounds.center));
            touching = now;
            foreach (Action message in messages) message();
        }

        static bool Moves(Rigidbody body) { return body != null && !body.isKinematic; }

        /// <summary>The message of a touch that begins or ends (OnTriggerEnter, OnCollisionExit, ...), to both objects' scripts.</summary>
        static Action Message(Collider a, Collider b, bool trigger, string phase, Vector3 point)
        {
            if (trigger) return () => { Send(a.gameObject, "OnTrigger" + phase, b); Send(b.gameObject, "OnTrigger" + phase, a); };
            Vector3 va = a.Body == null ? Vector3.zero : a.Body.velocity, vb = b.Body == null ? Vector3.zero : b.Body.velocity;
            var contacts = new[] { new ContactPoint(point) };
            return () =>
            {
                Send(a.gameObject, "OnCollision" + phase, new Collision(b, contacts, va - vb));
                Send(b.gameObject, "OnCollision" + phase, new Collision(a, contacts, vb - va));
            };
        }

        /// <summary>Pushes the non-kinematic bodies apart along the normal (from a to b), and changes their velocities
        /// along it where they close: exchanged between two bodies, reflected off anything else.</summary>
        static void Respond(Rigidbody ra, Rigidbody rb, Vector3 normal, float depth)
        {
            bool ma = Moves(ra), mb = Moves(rb);
            float share = ma && mb ? depth / 2f : depth;
            if (ma) ra.transform.position -= normal * share;
            if (mb) rb.transform.position += normal * share;
            float ua = ma ? Vector3.Dot(ra.velocity, normal) : 0f, ub = mb ? Vector3.Dot(rb.velocity, normal) : 0f;
            if (ua - ub <= 0f) return;
            if (ma && mb) { ra.velocity += normal * (ub - ua); rb.velocity += normal * (ua - ub); }
            else if (ma) ra.velocity -= normal * (2f * ua);
            else rb.velocity -= normal * (2f * ub);
        }

        /// <summary>Whether two colliders touch in the plane of the pitch: the normal from a to b, how deep they overlap,
        /// and a point of the touch.</summary>
        static bool Touch(Collider a, Collider b, out Vector3 normal, out float depth, out Vector3 point)
        {
            normal = point = Vector3.zero;
            depth = 0f;
            Bounds ba = a.bounds, bb = b.bounds;
            if (ba.center.y >= bb.max.y || bb.center.y >= ba.max.y) return false;
            var sa = a as SphereCollider;
            var sb = b as SphereCollider;
            if (sa != null && sb != null)
            {
                Vector3 d = Flat(bb.center - ba.center);
                float r = sa.WorldRadius + sb.WorldRadius, m = d.magnitude;
                if (m >= r) return false;
                normal = m > 1e-6f ? d / m : Vector3.forward;
                depth = r - m;
                point = ba.center + normal * sa.WorldRadius;
                return true;
            }
            if (sa != null || sb != null)
            {
                bool aRound = sa != null;
                if (!CircleInBox(aRound ? ba.center : bb.center, aRound ? sa.WorldRadius : sb.WorldRadius, aRound ? bb : ba, out normal, out depth, out point)) return false;
                if (aRound) normal = -normal;
                return true;
            }
            float ox = Math.Min(ba.max.x, bb.max.x) - Math.Max(ba.min.x, bb.min.x), oz = Math.Min(ba.max.z, bb.max.z) - Math.Max(ba.min.z, bb.min.z);
            if (ox <= 0f || oz <= 0f) return false;
            if (ox < oz) { normal = new Vector3(bb.center.x >= ba.center.x ? 1f : -1f, 0f, 0f); depth = ox; }
            else { normal = new Vector3(0f, 0f, bb.center.z >= ba.center.z ? 1f : -1f); depth = oz; }
            point = new Vector3((Math.Max(ba.min.x, bb.min.x) + Math.Min(ba.max.x, bb.max.x)) / 2f, ba.center.y,
                (Math.Max(ba.min.z, bb.min.z) + Math.Min(ba.max.z, bb.max.z)) / 2f);
            return true;
        }

        /// <summary>A circle against a box's rectangle: the normal from the box to the circle, the overlap, the box's
        /// point nearest the centre.</summary>
        static bool CircleInBox(Vector3 c, float r, Bounds box, out Vector3 normal, out float depth, out Vector3 point)
        {
            point = new Vector3(Mathf.Clamp(c.x, box.min.x, box.max.x), c.y, Mathf.Clamp(c.z, box.min.z, box.max.z));
            Vector3 d = Flat(c - point);
            float m = d.magnitude;
            normal = Vector3.zero;
            depth = 0f;
            if (m >= r) return false;
            if (m > 1e-6f) { normal = d / m; depth = r - m; return true; }
            // The centre inside the rectangle: out through the nearest side.
            float[] sides = { c.x - box.min.x, box.max.x - c.x, c.z - box.min.z, box.max.z - c.z };
            int k = Array.IndexOf(sides, sides.Min());
            normal = k == 0 ? new Vector3(-1f, 0f, 0f) : k == 1 ? Vector3.right : k == 2 ? new Vector3(0f, 0f, -1f) : Vector3.forward;
            depth = sides[k] + r;
            point = c - normal * sides[k];
            return true;
        }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        /// <summary>Every layer collides with every other; the code only turns ignoring off (ActivaCollidersPlayerLocal).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray, out hit, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction triggers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, triggers);
            hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        /// <summary>Every collider (triggers too, as the engine's default) of an active object in the mask that the ray
        /// meets within maxDistance, nearest first; as in the engine, not one that the ray starts inside.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction triggers)
        {
            var hits = new List<RaycastHit>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.components.OfType<Collider>())
                {
                    float d;
                    if (!c.Hit(ray, out d) || d > maxDistance) continue;
                    hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static void Send(GameObject target, string message, object argument)
        {
            if (!target || !target.activeInHierarchy) return;
            foreach (MonoBehaviour s in target.components.OfType<MonoBehaviour>().ToList())
                if (s.awoken && !s.destroyed) s.Call(message, argument);
        }
    }

    /// <summary>A pinhole camera at its transform, looking down its forward axis, with a vertical field of view of 60°
    /// over the whole Screen: ScreenPointToRay and WorldToScreenPoint are that plain projection and its inverse.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The viewport, in screen fractions.</summary>
        public Rect rect { get; set; }
        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        public Camera() { rect = new Rect(0f, 0f, 1f, 1f); }

        /// <summary>The enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    foreach (Camera c in go.components.OfType<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        /// <summary>Half the view's height at distance 1: the tangent of half the field of view.</summary>
        static readonly float HalfHeight = (float)Math.Tan(30f * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = Screen.width == 0 ? 0f : p.x / Screen.width * 2f - 1f, ny = Screen.height == 0 ? 0f : p.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * HalfHeight * aspect, ny * HalfHeight, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float nx = local.x / z / (HalfHeight * aspect), ny = local.y / z / HalfHeight;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
