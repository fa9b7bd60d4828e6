// Stand-in for the Unity engine's physics and cameras (Rigidbody, Collider and its shapes, Physics, Ray, RaycastHit,
// Collision, ContactPoint, Camera): plain, not a solver. A non-kinematic Rigidbody moves by its velocity each fixed
// step, with drag (and gravity down to the height it rested at: the pitch holds it). Raycasts hit colliders, triggers
// too, by simple bounds (a sphere for SphereCollider, an axis-aligned box around the transform for the others). Contacts
// and triggers are not simulated: the start or a test reports them with Physics.ReportTrigger / ReportCollision.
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

        internal virtual bool Hit(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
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
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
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
            distance = c <= 0f ? 0f : t;
            return true;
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
    }

    /// <summary>A contact as the scripts receive it; the start or a test makes it and hands it to Physics.ReportCollision.</summary>
    public class Collision
    {
        public Collider collider { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Collision(Collider collider, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            this.collider = collider; this.contacts = contacts ?? new ContactPoint[0]; this.relativeVelocity = relativeVelocity;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        internal static void Step(float dt)
        {
            foreach (GameObject go in GameObject.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Rigidbody rb in go.components.OfType<Rigidbody>().ToList()) rb.Step(dt);
        }

        /// <summary>Contacts are not simulated: there is nothing to ignore.</summary>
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
        /// meets within maxDistance, nearest first.</summary>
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

        /// <summary>Reports that 'other' entered a trigger of 'target': its scripts get OnTriggerEnter(other).</summary>
        public static void ReportTrigger(Collider other, GameObject target) { Send(target, "OnTriggerEnter", other); }
        /// <summary>Reports a contact to 'target': its scripts get OnCollisionEnter (or the message named: OnCollisionStay, OnCollisionExit).</summary>
        public static void ReportCollision(GameObject target, Collision collision, string message = "OnCollisionEnter") { Send(target, message, collision); }

        static void Send(GameObject target, string message, object argument)
        {
            if (!target || !target.activeInHierarchy) return;
            EngineLoop.Call(() =>
            {
                foreach (MonoBehaviour s in target.components.OfType<MonoBehaviour>().ToList())
                    if (s.awoken && !s.destroyed) s.Call(message, argument);
            });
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
