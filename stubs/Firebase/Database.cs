// Stand-in for Firebase Realtime Database (Firebase.Database): a working in-memory JSON tree, loaded from a file and saved to one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase.Database
{
    /// <summary>
    /// Keeps the whole database as one static JSON tree in memory, guarded by a shared lock, with
    /// no network or server behind it, unlike the real service. Every read, write, query and
    /// transaction runs synchronously on the caller's thread. The returned tasks are already
    /// complete when they are handed back.
    /// </summary>
    public sealed class FirebaseDatabase
    {
        static readonly FirebaseDatabase instance = new FirebaseDatabase();
        internal static readonly object Lock = new object();
        static JsonNode root;
        static readonly Dictionary<string, List<EventHandler<ValueChangedEventArgs>>> listeners =
            new Dictionary<string, List<EventHandler<ValueChangedEventArgs>>>();

        public static FirebaseDatabase DefaultInstance { get { return instance; } }

        public DatabaseReference RootReference { get { return new DatabaseReference(new string[0]); } }

        public DatabaseReference GetReference(string path) { return new DatabaseReference(Split(path)); }

        /// <summary>Replaces the whole tree with the JSON file at path (the start and the tests call it).</summary>
        public static void LoadFile(string path) { Write(new string[0], JsonNode.Parse(File.ReadAllText(path))); }

        /// <summary>Writes the whole tree to the JSON file at path, which LoadFile reads back.</summary>
        public static void SaveFile(string path)
        {
            lock (Lock) File.WriteAllText(path, Raw(root) ?? "{}");
        }

        /// <summary>Empties the tree and forgets every listener.</summary>
        public static void Reset()
        {
            lock (Lock) { root = null; listeners.Clear(); }
        }

        internal static string[] Split(string path)
        {
            return (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static JsonNode Read(string[] path)
        {
            lock (Lock)
            {
                JsonNode node = root;
                foreach (string key in path)
                {
                    node = ChildOf(node, key);
                    if (node == null) return null;
                }
                return node == null ? null : node.DeepClone();
            }
        }

        internal static JsonNode ChildOf(JsonNode node, string key)
        {
            JsonObject obj = node as JsonObject;
            if (obj != null) { JsonNode child; return obj.TryGetPropertyValue(key, out child) ? child : null; }
            JsonArray array = node as JsonArray;
            int index;
            if (array != null && int.TryParse(key, out index) && index >= 0 && index < array.Count) return array[index];
            return null;
        }

        /// <summary>Writes value at path (null removes it), as the server does: no nulls, no empty objects.</summary>
        internal static void Write(string[] path, JsonNode value)
        {
            List<KeyValuePair<DatabaseReference, EventHandler<ValueChangedEventArgs>>> raised;
            lock (Lock)
            {
                Dictionary<string, string> before = listeners.Keys.ToDictionary(k => k, k => Raw(Read(Split(k))));
                value = Clean(value);
                if (path.Length == 0)
                {
                    root = value;
                }
                else
                {
                    if (root == null && value != null) root = new JsonObject();
                    Place(root, path, 0, value);
                    if (Empty(root)) root = null;
                }
                raised = new List<KeyValuePair<DatabaseReference, EventHandler<ValueChangedEventArgs>>>();
                foreach (KeyValuePair<string, List<EventHandler<ValueChangedEventArgs>>> entry in listeners)
                {
                    if (Raw(Read(Split(entry.Key))) == before[entry.Key]) continue;
                    DatabaseReference reference = new DatabaseReference(Split(entry.Key));
                    foreach (EventHandler<ValueChangedEventArgs> handler in entry.Value)
                        raised.Add(new KeyValuePair<DatabaseReference, EventHandler<ValueChangedEventArgs>>(reference, handler));
                }
            }
            foreach (KeyValuePair<DatabaseReference, EventHandler<ValueChangedEventArgs>> r in raised)
                r.Value(r.Key, new ValueChangedEventArgs(new DataSnapshot(r.Key.Key, Read(r.Key.Path))));
        }

        static void Place(JsonNode parent, string[] path, int i, JsonNode value)
        {
            string key = path[i];
            JsonArray array = parent as JsonArray;
            int index;
            if (array != null && int.TryParse(key, out index) && index >= 0 && index < array.Count)
            {
                if (i == path.Length - 1) array[index] = value;
                else
                {
                    if (!(array[index] is JsonObject || array[index] is JsonArray)) array[index] = new JsonObject();
                    Place(array[index], path, i + 1, value);
                }
                return;
            }
            JsonObject obj = parent as JsonObject;
            if (obj == null) return;
            if (i == path.Length - 1)
            {
                obj.Remove(key);
                if (value != null) obj[key] = value;
                return;
            }
            JsonNode child;
            if (!obj.TryGetPropertyValue(key, out child) || !(child is JsonObject || child is JsonArray))
            {
                if (value == null) return;
                child = new JsonObject();
                obj.Remove(key);
                obj[key] = child;
            }
            Place(child, path, i + 1, value);
            if (Empty(child)) obj.Remove(key);
        }

        static bool Empty(JsonNode node)
        {
            return node == null || (node is JsonObject && ((JsonObject)node).Count == 0);
        }

        static JsonNode Clean(JsonNode node)
        {
            JsonObject obj = node as JsonObject;
            if (obj != null)
            {
                JsonObject clean = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> p in obj)
                {
                    JsonNode child = Clean(p.Value);
                    if (child != null) clean[p.Key] = child;
                }
                return clean.Count == 0 ? null : clean;
            }
            JsonArray array = node as JsonArray;
            if (array != null)
            {
                JsonArray clean = new JsonArray();
                // Array items are copied as they are, so nulls and empty objects nested inside an
                // array stay in the tree here, while the real server stores no nulls or empty
                // objects anywhere.
                foreach (JsonNode item in array) clean.Add(item == null ? null : item.DeepClone());
                return clean.Count == 0 ? null : clean;
            }
            return node == null ? null : node.DeepClone();
        }

        internal static string Raw(JsonNode node)
        {
            return node == null ? null : node.ToJsonString();
        }

        internal static void AddListener(DatabaseReference reference, EventHandler<ValueChangedEventArgs> handler)
        {
            string key = string.Join("/", reference.Path);
            lock (Lock)
            {
                List<EventHandler<ValueChangedEventArgs>> list;
                if (!listeners.TryGetValue(key, out list)) listeners[key] = list = new List<EventHandler<ValueChangedEventArgs>>();
                list.Add(handler);
            }
            // A new listener hears the current value at once, as with the real service.
            handler(reference, new ValueChangedEventArgs(new DataSnapshot(reference.Key, Read(reference.Path))));
        }

        internal static void RemoveListener(DatabaseReference reference, EventHandler<ValueChangedEventArgs> handler)
        {
            string key = string.Join("/", reference.Path);
            lock (Lock)
            {
                List<EventHandler<ValueChangedEventArgs>> list;
                if (listeners.TryGetValue(key, out list))
                {
                    list.Remove(handler);
                    if (list.Count == 0) listeners.Remove(key);
                }
            }
        }

        /// <summary>Server order of keys: 32-bit integer keys first, numerically, then the rest as text.</summary>
        internal static int CompareKeys(string a, string b)
        {
            int x, y;
            bool ax = int.TryParse(a, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out x);
            bool by = int.TryParse(b, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out y);
            if (ax && by) return x != y ? x.CompareTo(y) : string.CompareOrdinal(a, b);
            if (ax) return -1;
            if (by) return 1;
            return string.CompareOrdinal(a, b);
        }

        /// <summary>Server order of values: missing, false, true, numbers, text, objects.</summary>
        internal static int CompareValues(JsonNode a, JsonNode b)
        {
            int ra = Rank(a), rb = Rank(b);
            if (ra != rb) return ra.CompareTo(rb);
            if (ra == 3) return a.GetValue<double>().CompareTo(b.GetValue<double>());
            if (ra == 4) return string.CompareOrdinal(a.GetValue<string>(), b.GetValue<string>());
            return 0;
        }

        static int Rank(JsonNode node)
        {
            JsonValue value = node as JsonValue;
            if (value == null) return node == null ? 0 : 5;
            switch (value.GetValueKind())
            {
                case JsonValueKind.False: return 1;
                case JsonValueKind.True: return 2;
                case JsonValueKind.Number: return 3;
                case JsonValueKind.String: return 4;
                default: return 0;
            }
        }

        internal static object ToObject(JsonNode node)
        {
            JsonObject obj = node as JsonObject;
            if (obj != null) return obj.ToDictionary(p => p.Key, p => ToObject(p.Value));
            JsonArray array = node as JsonArray;
            if (array != null) return array.Select(ToObject).ToList();
            JsonValue value = node as JsonValue;
            if (value == null) return null;
            switch (value.GetValueKind())
            {
                case JsonValueKind.String: return value.GetValue<string>();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    long l;
                    if (long.TryParse(value.ToJsonString(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return l;
                    return value.GetValue<double>();
                default: return null;
            }
        }

        internal static JsonNode FromObject(object value)
        {
            if (value == null) return null;
            System.Collections.IDictionary dictionary = value as System.Collections.IDictionary;
            if (dictionary != null)
            {
                JsonObject obj = new JsonObject();
                foreach (System.Collections.DictionaryEntry e in dictionary) obj[e.Key.ToString()] = FromObject(e.Value);
                return obj;
            }
            if (value is System.Collections.IList)
            {
                JsonArray array = new JsonArray();
                foreach (object item in (System.Collections.IList)value) array.Add(FromObject(item));
                return array;
            }
            return JsonValue.Create(JsonSerializer.SerializeToElement(value));
        }
    }

    public class Query
    {
        internal readonly string[] Path;
        readonly string orderBy;
        readonly JsonNode startAt;
        readonly bool hasStartAt;
        readonly JsonNode equalTo;
        readonly bool hasEqualTo;
        readonly int limitFirst;
        readonly int limitLast;

        internal Query(string[] path) { Path = path; }

        Query(Query q, string orderBy, bool hasStartAt, JsonNode startAt, bool hasEqualTo, JsonNode equalTo, int limitFirst, int limitLast)
        {
            Path = q.Path;
            this.orderBy = orderBy;
            this.hasStartAt = hasStartAt;
            this.startAt = startAt;
            this.hasEqualTo = hasEqualTo;
            this.equalTo = equalTo;
            this.limitFirst = limitFirst;
            this.limitLast = limitLast;
        }

        internal string Key { get { return Path.Length == 0 ? null : Path[Path.Length - 1]; } }

        public Query OrderByChild(string path) { return new Query(this, path, hasStartAt, startAt, hasEqualTo, equalTo, limitFirst, limitLast); }

        public Query EqualTo(string value) { return new Query(this, orderBy, hasStartAt, startAt, true, JsonValue.Create(value), limitFirst, limitLast); }

        public Query EqualTo(double value) { return new Query(this, orderBy, hasStartAt, startAt, true, JsonValue.Create(value), limitFirst, limitLast); }

        public Query StartAt(double value) { return new Query(this, orderBy, true, JsonValue.Create(value), hasEqualTo, equalTo, limitFirst, limitLast); }

        public Query LimitToFirst(int limit) { return new Query(this, orderBy, hasStartAt, startAt, hasEqualTo, equalTo, limit, 0); }

        public Query LimitToLast(int limit) { return new Query(this, orderBy, hasStartAt, startAt, hasEqualTo, equalTo, 0, limit); }

        public Task<DataSnapshot> GetValueAsync()
        {
            JsonNode node = FirebaseDatabase.Read(Path);
            if (orderBy == null && !hasStartAt && !hasEqualTo && limitFirst == 0 && limitLast == 0)
                return Task.FromResult(new DataSnapshot(Key, node));

            // Children sorted by the ordered child's value, then by key; then filtered and limited.
            List<DataSnapshot> children = new DataSnapshot(Key, node).Children.ToList();
            Func<DataSnapshot, JsonNode> orderValue = c => orderBy == null ? null : Descend(c.Node, orderBy);
            children.Sort((a, b) =>
            {
                int byValue = FirebaseDatabase.CompareValues(orderValue(a), orderValue(b));
                return byValue != 0 ? byValue : FirebaseDatabase.CompareKeys(a.Key, b.Key);
            });
            if (hasStartAt) children = children.Where(c => FirebaseDatabase.CompareValues(orderValue(c), startAt) >= 0).ToList();
            if (hasEqualTo) children = children.Where(c => FirebaseDatabase.CompareValues(orderValue(c), equalTo) == 0).ToList();
            if (limitFirst > 0) children = children.Take(limitFirst).ToList();
            if (limitLast > 0) children = children.Skip(Math.Max(0, children.Count - limitLast)).ToList();

            JsonObject result = new JsonObject();
            foreach (DataSnapshot c in children) result[c.Key] = c.Node.DeepClone();
            return Task.FromResult(new DataSnapshot(Key, result.Count == 0 ? null : result, children));
        }

        static JsonNode Descend(JsonNode node, string path)
        {
            foreach (string key in FirebaseDatabase.Split(path))
            {
                node = FirebaseDatabase.ChildOf(node, key);
                if (node == null) return null;
            }
            return node;
        }
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(string[] path) : base(path) { }

        public DatabaseReference Child(string path) { return new DatabaseReference(Path.Concat(FirebaseDatabase.Split(path)).ToArray()); }

        public Task SetRawJsonValueAsync(string json)
        {
            // The write, and every ValueChanged handler it triggers, finish before the
            // already-completed task is returned; the real SDK completes the task only after the
            // server acknowledges the write.
            FirebaseDatabase.Write(Path, json == null ? null : JsonNode.Parse(json));
            return Task.CompletedTask;
        }

        public Task RemoveValueAsync()
        {
            FirebaseDatabase.Write(Path, null);
            return Task.CompletedTask;
        }

        /// <summary>Runs the handler on the current value; a Success result is written and its snapshot returned.</summary>
        public Task<DataSnapshot> RunTransaction(Func<MutableData, TransactionResult> handler)
        {
            try
            {
                lock (FirebaseDatabase.Lock)
                {
                    MutableData data = new MutableData(FirebaseDatabase.ToObject(FirebaseDatabase.Read(Path)));
                    // The handler runs exactly once, under the lock, with the stored value. The
                    // real SDK may call it several times, and the first call can see a locally
                    // cached value that may be null.
                    TransactionResult result = handler(data);
                    if (result == null || !result.Committed)
                        throw new InvalidOperationException("Transaction aborted");
                    FirebaseDatabase.Write(Path, FirebaseDatabase.FromObject(result.Data.Value));
                    return Task.FromResult(new DataSnapshot(Key, FirebaseDatabase.Read(Path)));
                }
            }
            catch (Exception e)
            {
                return Task.FromException<DataSnapshot>(e);
            }
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            // The first snapshot is delivered synchronously inside the += statement, whereas the
            // real service raises it later, once the data has been fetched.
            add { FirebaseDatabase.AddListener(this, value); }
            remove { FirebaseDatabase.RemoveListener(this, value); }
        }
    }

    public class DataSnapshot
    {
        readonly string key;
        internal readonly JsonNode Node;
        readonly List<DataSnapshot> ordered;

        internal DataSnapshot(string key, JsonNode node, List<DataSnapshot> ordered = null)
        {
            this.key = key;
            Node = node;
            this.ordered = ordered;
        }

        internal string Key { get { return key; } }

        public bool Exists { get { return Node != null; } }

        public long ChildrenCount { get { return Children.Count(); } }

        /// <summary>In query order; otherwise by key.</summary>
        public IEnumerable<DataSnapshot> Children
        {
            get
            {
                if (ordered != null) return ordered;
                JsonObject obj = Node as JsonObject;
                if (obj != null)
                    return obj.Select(p => new DataSnapshot(p.Key, p.Value))
                        .OrderBy(c => c.Key, Comparer<string>.Create(FirebaseDatabase.CompareKeys)).ToList();
                JsonArray array = Node as JsonArray;
                if (array != null)
                    return array.Select((n, i) => new DataSnapshot(i.ToString(CultureInfo.InvariantCulture), n)).Where(c => c.Exists).ToList();
                return new List<DataSnapshot>();
            }
        }

        /// <summary>The node as JSON text; null for a missing node.</summary>
        public string GetRawJsonValue() { return FirebaseDatabase.Raw(Node); }
    }

    public class MutableData
    {
        internal MutableData(object value) { Value = value; }

        /// <summary>long, double, string, bool, Dictionary&lt;string, object&gt;, List&lt;object&gt; or null.</summary>
        public object Value { get; set; }
    }

    public class TransactionResult
    {
        internal bool Committed;
        internal MutableData Data;

        public static TransactionResult Success(MutableData data) { return new TransactionResult { Committed = true, Data = data }; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }

        public DataSnapshot Snapshot { get; private set; }

        /// <summary>Always null: the in-memory tree has no failing reads.</summary>
        public DatabaseError DatabaseError { get { return null; } }
    }

    public class DatabaseError
    {
    }
}
