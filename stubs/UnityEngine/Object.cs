// Stand-in for the Unity engine's scene graph (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, ScriptableObject): objects, parents and children, active flags, tags, layers and components, with the
// script lifecycle run by reflection (EngineLoop drives the frames). What the unwritten scenes would hold is made blank
// on demand below an existing root; project components are never made on demand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && IsNull(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        /// <summary>
        /// Two live objects can get the same number in this stub, since a runtime hash code need
        /// not be unique, unlike Unity, where each object's instance ID differs from every other's.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        /// <summary>Destroys the object at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { found.Add(go); continue; }
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original) { return Instantiator.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiator.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiator.Clone(original, null, position, rotation); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public string tag { get { return owner.tag; } }
        internal override string GetName() { return owner == null ? base.GetName() : owner.name; }
        internal override void SetName(string value) { if (owner == null) base.SetName(value); else owner.name = value; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                var script = this as MonoBehaviour;
                if (script != null && owner != null && script.awoken && owner.activeInHierarchy)
                    script.Call(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
    }

    /// <summary>A script. Its messages (Awake, Start, Update...) are found by name, as the engine does.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineLoop.StartRoutine(c);
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.Runs(routine)) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        /// <summary>Calls a message of this script by name (any access), if it has one; an IEnumerator answer runs as a coroutine.</summary>
        internal void Call(string message, params object[] args)
        {
            if (!EngineLoop.InLoop) { EngineLoop.Call(() => Call(message, args)); return; }
            MethodInfo m = Messages.Find(GetType(), message);
            if (m == null) return;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            object result = EngineLoop.Guard(() => m.Invoke(this, pass));
            var routine = result as IEnumerator;
            if (routine != null) StartCoroutine(routine);
        }
    }

    /// <summary>Finds a script's messages by name in its class and base classes, whatever their access.</summary>
    static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            byName[name] = found;
            return found;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object: no Awake or OnEnable is called in this stub, unlike Unity,
        /// which calls both on a ScriptableObject it creates.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        internal Func<GameObject> prefabBuilder;
        bool active = true;
        string objectTag = "Untagged";

        /// <summary>True for an object that no scene script or start made: it was made blank because a path reached it.</summary>
        internal bool madeOnDemand;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Resources.buildingAsset;
            var t = new RectTransform();
            t.owner = this;
            this.components.Add(t);
            transform = t;
            if (!isAsset) all.Add(this);
            foreach (Type c in components) AddComponent(c);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer in this stub, while Unity accepts only 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag in this stub, and null becomes Untagged, unlike Unity,
        /// which throws for a tag not defined in the project; likewise CompareTag and
        /// FindGameObjectsWithTag here just find no match for an unknown tag, where Unity reports
        /// an error.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return objectTag == tag; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<bool> before = Snapshot();
            active = value;
            Apply(before);
        }

        internal List<bool> Snapshot() { return Subtree().Select(g => g.activeInHierarchy).ToList(); }

        /// <summary>Runs OnEnable/OnDisable (and a first Awake) on the objects whose activeInHierarchy changed.</summary>
        internal void Apply(List<bool> before)
        {
            if (isAsset) return;
            var objects = Subtree();
            for (int i = 0; i < objects.Count; i++)
            {
                bool now = objects[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (MonoBehaviour s in objects[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) EngineLoop.Activate(s);
                    else { s.StopAllCoroutines(); if (s.enabled && s.awoken) s.Call("OnDisable"); }
                }
            }
        }

        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
            return list;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return all.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<GameObject> Roots() { return all.Where(g => !g.destroyed && g.transform.parent == null).ToList(); }
        internal static void Forget(GameObject go) { all.Remove(go); }
        internal static void ForgetAll() { all.Clear(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            // No RequireComponent attribute is read in this stub, so the components a type
            // requires are not added along with it, unlike Unity, which adds them first.
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            var script = c as MonoBehaviour;
            if (script != null && !isAsset) EngineLoop.Added(script);
            return c;
        }

        /// <summary>The first component of the type; on an object made on demand, an engine component is added blank if missing.</summary>
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (madeOnDemand && type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        /// <summary>The first in this object and below; on an object made on demand, an engine component found nowhere is added blank.</summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            return found != null || !madeOnDemand ? found : GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform c in go.transform.children) Collect(c.gameObject, includeInactive, found);
        }
        /// <summary>
        /// A message that no script on the object answers passes silently in this stub, unlike
        /// Unity, whose default option, RequireReceiver, logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToList())
                s.Call(methodName, value);
        }

        /// <summary>By name: the first active object of that name. By path ("/Root/A/B", or "A/B" below an object
        /// named A): the objects missing below an existing root are made blank (active). By name only active objects are
        /// returned; by path the first object must be active and the rest is looked up like Transform.Find.</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.StartsWith("/"))
            {
                string path = name.Substring(1);
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                GameObject root = Roots().FirstOrDefault(g => g.name == first && !g.isAsset && g.activeSelf);
                if (root == null) return null;
                return slash < 0 ? root : Transform.Resolve(root.transform, path.Substring(slash + 1), true)?.gameObject;
            }
            else if (name.Contains("/"))
            {
                int slash = name.IndexOf('/');
                string first = name.Substring(0, slash);
                GameObject top = SceneObjects().FirstOrDefault(g => g.name == first && g.activeInHierarchy);
                if (top == null) return null;
                return Transform.Resolve(top.transform, name.Substring(slash + 1), true)?.gameObject;
            }
            return Ordered().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Scene objects in hierarchy order, depth first from the roots.</summary>
        static IEnumerable<GameObject> Ordered() { return Roots().SelectMany(r => r.Subtree()); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Ordered().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>Names of children destroyed here: Find doesn't make them again.</summary>
        internal readonly HashSet<string> destroyedChildren = new HashSet<string>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 scale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            List<bool> before = gameObject.Snapshot();
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            // Only world position and rotation are kept, and the local scale stays as it was,
            // whereas Unity also changes the local scale so that the world scale stays the same.
            if (worldPositionStays) { position = pos; rotation = rot; }
            gameObject.Apply(before);
        }
        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>A child by relative path ("A/B"); children missing on the path are made blank, but for one
        /// that was destroyed.</summary>
        public Transform Find(string path) { return Resolve(this, path, true); }

        internal static Transform Resolve(Transform from, string path, bool create)
        {
            Transform t = from;
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (next == null)
                {
                    if (!create || t.destroyedChildren.Contains(part)) return null;
                    bool asset = Resources.buildingAsset;
                    Resources.buildingAsset = t.gameObject.isAsset;
                    var go = new GameObject(part) { madeOnDemand = true, layer = t.gameObject.layer };
                    Resources.buildingAsset = asset;
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPos + localRot * Vector3.Scale(scale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Div(v.x, scale.x), Div(v.y, scale.y), Div(v.z, scale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * q;
            else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    /// <summary>Every object's transform is a RectTransform here, so UI lookups of one always find it.</summary>
    public sealed class RectTransform : Transform
    {
    }

    public enum Space { World, Self }
}
