// Stand-in for the Unity engine's SceneManagement: there are no scene files; the start registers, for each build
// index, a name and the code that builds the scene's objects. Loading a scene (in the frame after the call) destroys
// the root objects not kept with DontDestroyOnLoad and then runs that code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return buildIndex >= 0; } }
        public bool IsValid() { return buildIndex >= 0; }
        public GameObject[] GetRootGameObjects() { return GameObject.Roots().Where(g => !g.keepOnLoad).ToArray(); }
    }

    public static class SceneManager
    {
        sealed class Entry { internal string name; internal Action build; }
        static readonly Dictionary<int, Entry> registry = new Dictionary<int, Entry>();
        static readonly List<KeyValuePair<int, AsyncOperation>> pending = new List<KeyValuePair<int, AsyncOperation>>();
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        /// <summary>Declares the scene at a build index: its name and the code that builds its objects.</summary>
        public static void Register(int index, string name, Action build) { registry[index] = new Entry { name = name, build = build }; }

        /// <summary>Marks the scene as loaded without building it (the start builds the first scene itself).</summary>
        public static void SetActive(int index)
        {
            Entry e;
            active = new Scene { buildIndex = index, name = registry.TryGetValue(index, out e) ? e.name : "" };
        }

        public static int sceneCountInBuildSettings { get { return registry.Count; } }
        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneByBuildIndex(int index) { Entry e; return registry.TryGetValue(index, out e) ? new Scene { name = e.name, buildIndex = index } : new Scene { buildIndex = -1 }; }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!registry.ContainsKey(sceneBuildIndex)) throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not registered.");
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<int, AsyncOperation>(sceneBuildIndex, op));
            return op;
        }

        static int IndexOf(string name)
        {
            foreach (var kv in registry) if (kv.Value.name == name) return kv.Key;
            throw new ArgumentException("Scene '" + name + "' is not registered.");
        }

        internal static void Reset()
        {
            registry.Clear(); pending.Clear();
            active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }

        /// <summary>At the start of a frame: loads the scenes asked for in earlier frames (held at 0.9 while
        /// allowSceneActivation is false).</summary>
        internal static void Step()
        {
            foreach (var p in pending.ToList())
            {
                if (!p.Value.allowSceneActivation) { p.Value.progress = 0.9f; continue; }
                pending.Remove(p);
                Load(p.Key);
                p.Value.Complete();
            }
        }

        static void Load(int index)
        {
            Scene old = active;
            foreach (GameObject root in GameObject.Roots())
                if (!root.keepOnLoad && !root.isAsset) EngineLoop.DestroyNow(root);
            if (sceneUnloaded != null && old.buildIndex >= 0) sceneUnloaded(old);
            Entry e = registry[index];
            active = new Scene { name = e.name, buildIndex = index };
            Time.levelLoadTime = Time.time;
            if (e.build != null) e.build();
            if (activeSceneChanged != null) activeSceneChanged(old, active);
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}
