// Stand-in for the Unity engine's physics and cameras (Rigidbody, Collider and its shapes, Physics, Ray, RaycastHit,
// Collision, ContactPoint, Camera): plain, not a solver. A non-kinematic Rigidbody moves by its velocity each fixed
// step, with drag (and gravity down to the height it rested at: the pitch holds it). Raycasts hit colliders by simple
// bounds (a sphere for SphereCollider, an axis-aligned box around the transform for the others). Contacts and
// triggers are not simulated: the start or a test reports them with Physics.ReportTrigger / ReportCollision.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        bool kinematic;
        internal float? restHeight;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; }
        public bool useGravity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public float maxAngularVelocity { get; set; }
        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }
        public bool isKinematic { get { return kinematic; } set { kinematic = value; restHeight = null; } }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public Rigidbody() { mass = 1f; angularDrag = 0.05f; useGravity = true; maxAngularVelocity = 7f; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (kinematic) return;
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (dt / mass); break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (kinematic) return;
            angularVelocity += mode == ForceMode.VelocityChange ? torque : mode == ForceMode.Impulse ? torque / mass : torque * Time.fixedDeltaTime;
        }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }

        internal void Step(float dt)
        {
            if (kinematic) return;
            if (restHeight == null) restHeight = transform.position.y;
            Vector3 v = velocity;
            if (useGravity) v += Physics.gravity * dt;
            v *= Math.Max(0f, 1f - dt * drag);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            Vector3 p = transform.position + v * dt;
            if (p.y < restHeight.Value) { p.y = restHeight.Value; if (v.y < 0) v.y = 0; }
            velocity = v;
            transform.position = p;
            Vector3 w = Vector3.ClampMagnitude(angularVelocity * Math.Max(0f, 1f - dt * angularDrag), maxAngularVelocity);
            angularVelocity = w;
            if (w.sqrMagnitude > 1e-12f && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
                transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>An axis-aligned box around the transform, of the shape's size.</summary>
        public Bounds bounds { get { return new Bounds(transform.TransformPoint(Center), Size); } }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return transform.lossyScale; } }

        internal virtual bool Hit(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public BoxCollider() { size = Vector3.one; }
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return Abs(Vector3.Scale(size, transform.lossyScale)); } }
        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; }
        public SphereCollider() { radius = 0.5f; }
        internal override Vector3 Center { get { return center; } }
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

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; }
        public float height { get; set; }
        public CapsuleCollider() { radius = 0.5f; height = 2f; }
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { Vector3 s = transform.lossyScale; return new Vector3(2f * radius * Math.Abs(s.x), height * Math.Abs(s.y), 2f * radius * Math.Abs(s.z)); } }
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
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
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; private set; }
        public Vector3 normal { get; private set; }
        public Collider thisCollider { get; private set; }
        public Collider otherCollider { get; private set; }
        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider) : this()
        {
            this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider;
        }
    }

    /// <summary>A contact as the scripts receive it; the start or a test makes it and hands it to Physics.ReportCollision.</summary>
    public class Collision
    {
        public Collider collider { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public Collision(Collider collider, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            this.collider = collider; this.contacts = contacts ?? new ContactPoint[0]; this.relativeVelocity = relativeVelocity;
        }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int GetMask(params string[] names) { return 0; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = ~0;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers = true;
        static readonly HashSet<int> ignoredPairs = new HashSet<int>();

        internal static void Reset() { ignoredPairs.Clear(); gravity = new Vector3(0f, -9.81f, 0f); queriesHitTriggers = true; }

        internal static void Step(float dt)
        {
            foreach (GameObject go in GameObject.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Rigidbody rb in go.components.OfType<Rigidbody>().ToList()) rb.Step(dt);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) ignoredPairs.Add(key); else ignoredPairs.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredPairs.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2)); }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray, out hit, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction triggers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, triggers);
            hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(ray, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        /// <summary>Every enabled collider of an active object in the mask that the ray meets within maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction triggers)
        {
            bool hitTriggers = triggers == QueryTriggerInteraction.Collide || (triggers == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            var hits = new List<RaycastHit>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.components.OfType<Collider>())
                {
                    float d;
                    if (!c.enabled || (c.isTrigger && !hitTriggers) || !c.Hit(ray, out d) || d > maxDistance) continue;
                    Vector3 p = ray.GetPoint(d);
                    hits.Add(new RaycastHit { point = p, distance = d, collider = c, normal = (p - c.bounds.center).normalized });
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

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>A pinhole camera at its transform, looking down its forward axis, with a vertical field of view over the
    /// whole Screen: ScreenPointToRay and WorldToScreenPoint are that plain projection and its inverse.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        public int cullingMask { get; set; }
        public Color backgroundColor { get; set; }
        /// <summary>The viewport, in screen fractions.</summary>
        public Rect rect { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        public Camera() { fieldOfView = 60f; nearClipPlane = 0.3f; farClipPlane = 1000f; orthographicSize = 5f; cullingMask = -1; rect = new Rect(0f, 0f, 1f, 1f); }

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

        float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = Screen.width == 0 ? 0f : p.x / Screen.width * 2f - 1f, ny = Screen.height == 0 ? 0f : p.y / Screen.height * 2f - 1f;
            if (orthographic)
                return new Ray(transform.TransformPoint(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0f)), transform.forward);
            Vector3 local = new Vector3(nx * HalfHeight * aspect, ny * HalfHeight, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float nx, ny;
            if (orthographic) { nx = local.x / (orthographicSize * aspect); ny = local.y / orthographicSize; }
            else
            {
                float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
                nx = local.x / z / (HalfHeight * aspect); ny = local.y / z / HalfHeight;
            }
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Ray r = ScreenPointToRay(p);
            return orthographic ? r.origin + r.direction * p.z : r.origin + r.direction * (p.z / Math.Max(1e-6f, Vector3.Dot(r.direction, transform.forward)));
        }
    }
}
