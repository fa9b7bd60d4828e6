// Stand-in for the Unity engine's SceneManagement: there are no scene files; the start registers, for each build
// index, a name and the code that builds the scene's objects. Loading a scene (in the frame after the call) destroys
// the root objects not kept with DontDestroyOnLoad and then runs that code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public GameObject[] GetRootGameObjects() { return GameObject.Roots().Where(g => !g.keepOnLoad).ToArray(); }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> registry = new Dictionary<int, Action>();
        static readonly List<KeyValuePair<int, AsyncOperation>> pending = new List<KeyValuePair<int, AsyncOperation>>();
        static Scene active = new Scene { buildIndex = -1 };

        /// <summary>Declares the scene at a build index and the code that builds its objects (the name is the build
        /// settings' label: the scripts load scenes by index).</summary>
        public static void Register(int index, string name, Action build) { registry[index] = build; }

        /// <summary>Marks the scene as loaded without building it (the start builds the first scene itself).</summary>
        public static void SetActive(int index) { active = new Scene { buildIndex = index }; }

        public static Scene GetActiveScene() { return active; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!registry.ContainsKey(sceneBuildIndex)) throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not registered.");
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<int, AsyncOperation>(sceneBuildIndex, op));
            return op;
        }

        internal static void Reset()
        {
            registry.Clear(); pending.Clear();
            active = new Scene { buildIndex = -1 };
        }

        /// <summary>At the start of a frame: loads the scenes asked for in earlier frames.</summary>
        internal static void Step()
        {
            foreach (var p in pending.ToList())
            {
                pending.Remove(p);
                Load(p.Key);
                p.Value.isDone = true;
            }
        }

        static void Load(int index)
        {
            foreach (GameObject root in GameObject.Roots())
                if (!root.keepOnLoad && !root.isAsset) EngineLoop.DestroyNow(root);
            active = new Scene { buildIndex = index };
            Action build = registry[index];
            if (build != null) build();
        }
    }
}
