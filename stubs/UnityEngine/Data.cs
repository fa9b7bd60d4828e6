// Stand-in for the Unity engine's Resources, Instantiate, PlayerPrefs and JsonUtility. Resources holds no art: a prefab
// is what the start registered for its path (built again for each Instantiate), and any other asset is a blank one
// named after its path. PlayerPrefs is a real key/value store saved as a file under Application.persistentDataPath.
// JsonUtility is real: public and [SerializeField] fields (no properties), through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        internal static bool buildingAsset;

        /// <summary>Declares the prefab at a path: Load gives a template of it, and each Instantiate builds a new one.</summary>
        public static void Register(string path, Func<GameObject> build) { builders[path] = build; assets.Remove(path); }
        /// <summary>Declares blank assets of an engine type with the given names at a path (e.g. the slices of a sprite sheet,
        /// which LoadAll returns).</summary>
        public static void RegisterBlank(string path, Type type, params string[] names) { foreach (string n in names) Assets(path).Add(Blank(type, n)); }

        static List<Object> Assets(string path)
        {
            List<Object> list;
            if (!assets.TryGetValue(path, out list)) assets[path] = list = new List<Object>();
            return list;
        }

        internal static void Reset() { builders.Clear(); assets.Clear(); buildingAsset = false; }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>The asset registered at the path; else a prefab template, or a blank asset of the engine type asked
        /// (named after the path). Untyped and unknown-type loads of nothing registered (nor declared) give null.</summary>
        public static Object Load(string path, Type type)
        {
            List<Object> list;
            Object found = assets.TryGetValue(path, out list) ? list.FirstOrDefault(type.IsInstanceOfType) : null;
            if (found != null) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Unlike Unity, which gives null when nothing is at the path, a GameObject load of an
            // unknown path gives a new blank prefab named after the path's last segment. That
            // prefab is cached, so later loads of the same path return it.
            if (type == typeof(GameObject) || (type == typeof(Object) && builders.ContainsKey(path)))
            {
                Func<GameObject> build;
                GameObject prefab = builders.TryGetValue(path, out build) ? Template(build) : BlankPrefab(name);
                Assets(path).Add(prefab);
                return prefab;
            }
            // A component type gives null here even when a prefab is registered at the path,
            // whereas Unity returns that component of the prefab's root. Any other concrete engine
            // type, such as AudioClip, gives a new blank asset where Unity gives null for a path
            // with no asset.
            if (type.Assembly != typeof(Object).Assembly || type.IsAbstract || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) return null;
            Object blank = Blank(type, name);
            Assets(path).Add(blank);
            return blank;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = path.TrimEnd('/') + "/";
            return assets.Where(a => a.Key == path || a.Key.StartsWith(folder)).SelectMany(a => a.Value).Where(type.IsInstanceOfType).ToArray();
        }

        internal static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        /// <summary>A blank prefab: an object outside the scene (no lifecycle) that Instantiate copies.</summary>
        internal static GameObject BlankPrefab(string name)
        {
            bool outer = buildingAsset;
            buildingAsset = true;
            try { return new GameObject(name); }
            finally { buildingAsset = outer; }
        }

        static GameObject Template(Func<GameObject> build)
        {
            bool outer = buildingAsset;
            buildingAsset = true;
            try { GameObject go = build(); go.prefabBuilder = build; return go; }
            finally { buildingAsset = outer; }
        }
    }

    /// <summary>Instantiate: a registered prefab is built again; any other object is copied with its children and
    /// components (engine components whole, scripts by their serialized fields, references inside the copy pointed at
    /// the copy), and the copies' scripts get Awake/OnEnable once the whole copy is in place.</summary>
    static class Instantiator
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject result = null;
            EngineLoop.Call(() =>
            {
                List<MonoBehaviour> outer = EngineLoop.Defer();
                try
                {
                    bool asset = Resources.buildingAsset;
                    Resources.buildingAsset = false;
                    try
                    {
                        // A registered prefab is built again by its builder instead of being
                        // copied. Changes made to the template that Load returned therefore never
                        // reach the instances, unlike Unity, which copies the object as it stands
                        // when Instantiate is called.
                        result = source.prefabBuilder != null ? source.prefabBuilder() : CopyTree(source, map);
                        if (source.prefabBuilder != null) map[source] = result;
                    }
                    finally { Resources.buildingAsset = asset; }
                    result.name = source.name + "(Clone)";
                    if (result.transform.parent != null) result.transform.SetParent(null, true);
                    if (parent != null) result.transform.SetParent(parent, false);
                    if (position.HasValue) result.transform.position = position.Value;
                    if (rotation.HasValue) result.transform.rotation = rotation.Value;
                }
                finally { EngineLoop.Release(outer); }
            });
            if (original is GameObject) return result;
            object counterpart;
            if (map.TryGetValue(original, out counterpart)) return (Object)counterpart;
            return result.GetComponent(original.GetType());
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObject(source, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            foreach (var p in pairs)
            {
                var s = p.Value as MonoBehaviour;
                if (s != null) EngineLoop.Added(s);
            }
            return copy;
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, madeOnDemand = source.madeOnDemand };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var twin = (Component)Activator.CreateInstance(c.GetType(), true);
                twin.owner = go;
                go.components.Add(twin);
                map[c] = twin;
                pairs.Add(new KeyValuePair<Component, Component>(c, twin));
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyObject(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !Json.Serialized(f)) continue;
                    f.SetValue(to, Deep(f.GetValue(from), map));
                }
            }
        }

        /// <summary>A copy of a field's value: engine objects of the copied tree point at their copies, serializable
        /// data is copied deep, anything else is shared.</summary>
        static object Deep(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || value is Type) return value;
            if (map.TryGetValue(value, out mapped)) return mapped;
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                if (!t.GetElementType().IsPrimitive)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Deep(array.GetValue(i), map), i);
                return copy;
            }
            if (t.IsValueType || !t.IsSerializable) return value;
            object clone = memberwiseClone.Invoke(value, null);
            map[value] = clone;
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsPrimitive) f.SetValue(clone, Deep(f.GetValue(value), map));
            return clone;
        }
    }

    /// <summary>Ints, floats and strings by key, kept in memory and written to a file by Save (and on Quit).</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory and in a playerprefs.json file under persistentDataPath, which
        /// Load reads again whenever the data path is set. On Android, Unity keeps them in the
        /// platform's shared preferences instead.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    JsonElement v = p.Value.GetProperty("v");
                    switch (p.Value.GetProperty("t").GetString())
                    {
                        case "i": values[p.Name] = v.GetInt32(); break;
                        case "f": values[p.Name] = v.GetSingle(); break;
                        default: values[p.Name] = v.GetString(); break;
                    }
                }
        }

        public static void Save()
        {
            using (var stream = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (var kv in values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int) { w.WriteString("t", "i"); w.WriteNumber("v", (int)kv.Value); }
                        else if (kv.Value is float) { w.WriteString("t", "f"); w.WriteNumber("v", (float)kv.Value); }
                        else { w.WriteString("t", "s"); w.WriteString("v", (string)kv.Value); }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllBytes(FilePath, stream.ToArray());
            }
        }

        static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            using (var stream = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Json.WriteObject(w, obj, 0);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            // Any type is created here, including MonoBehaviour and ScriptableObject subclasses.
            // Unity's FromJson refuses those with an ArgumentException and leaves them to
            // FromJsonOverwrite.
            object obj = Json.New(typeof(T));
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                Json.ReadObject(obj, doc.RootElement);
            }
            return (T)obj;
        }
    }

    /// <summary>The engine's serialization rules: public or [SerializeField] fields, not [NonSerialized], of
    /// primitive, string, enum, engine struct, array, List or [Serializable] types.</summary>
    static class Json
    {
        internal static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsStatic && !f.IsInitOnly && !f.IsLiteral;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(Serialized);
        }

        static bool Supported(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Supported(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Supported(t.GetGenericArguments()[0]);
            // Fields holding engine objects are left out of both writing and reading here, whereas
            // Unity's JsonUtility writes such a reference as its instance id.
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly) return false;
            return t.IsSerializable && !t.IsGenericType && !t.IsAbstract;
        }

        internal static object New(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (!Supported(f.FieldType) || (depth >= 10 && !f.FieldType.IsPrimitive && f.FieldType != typeof(string))) continue;
                w.WritePropertyName(f.Name);
                WriteValue(w, f.FieldType, f.GetValue(obj), depth);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(char)) w.WriteNumberValue((char)v);
            else if (t.IsEnum || t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            else if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (object item in (IList)v) WriteValue(w, element, item, depth + 1);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? New(t), depth + 1);
        }

        internal static void ReadObject(object obj, JsonElement e)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                JsonElement v;
                if (!Supported(f.FieldType) || !e.TryGetProperty(f.Name, out v)) continue;
                f.SetValue(obj, ReadValue(f.FieldType, v, f.GetValue(obj)));
            }
        }

        static object ReadValue(Type t, JsonElement e, object existing)
        {
            if (t == typeof(string))
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText();
            if (t == typeof(bool))
                return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (t.IsPrimitive || t.IsEnum)
            {
                double d = 0;
                if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
                else if (e.ValueKind == JsonValueKind.String) double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                else if (e.ValueKind == JsonValueKind.True) d = 1;
                if (t == typeof(float)) return (float)d;
                if (t == typeof(double)) return d;
                if (t.IsEnum) return Enum.ToObject(t, (long)d);
                if (t == typeof(long) && e.ValueKind == JsonValueKind.Number) { long l; if (e.TryGetInt64(out l)) return l; }
                return Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                if (e.ValueKind == JsonValueKind.Array) foreach (JsonElement item in e.EnumerateArray()) items.Add(ReadValue(element, item, null));
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object target = existing ?? New(t);
            if (e.ValueKind == JsonValueKind.Object) ReadObject(target, e);
            return target;
        }
    }
}
