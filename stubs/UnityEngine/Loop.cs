// Stand-in for the Unity engine's player loop, Time and coroutines (Coroutine, WaitForSeconds, WaitForSecondsRealtime,
// WaitUntil, CustomYieldInstruction, AsyncOperation).
// EngineLoop is the public driver the start and the tests call; time is simulated, one fixed step a frame.
// Each frame runs inside a task on a single-thread TaskScheduler (with a SynchronizationContext), so Task
// continuations the scripts start run on the loop's thread, in frame order, right after Update.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The frame loop, on the caller's thread (tests that use it must not run in parallel). Frame order: scene
    /// loads, Start, FixedUpdate (with the Rigidbody step, as many as the fixed time asks), Update, queued Task
    /// continuations and service callbacks, coroutines, LateUpdate, Destroy (and, after Application.Quit,
    /// OnApplicationQuit).</summary>
    public static class EngineLoop
    {
        /// <summary>Simulated seconds a frame lasts.</summary>
        const float frameSeconds = 0.02f;

        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static List<MonoBehaviour> deferred;
        static float fixedAccumulator;
        static readonly LoopScheduler scheduler = new LoopScheduler();
        static readonly LoopContext context = new LoopContext();
        [ThreadStatic] static bool inLoop;
        internal static bool InLoop { get { return inLoop; } }

        /// <summary>Runs one frame.</summary>
        public static void Frame() { Call(FrameBody); }

        /// <summary>Runs frames for the given simulated seconds, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && !Application.quitRequested) Frame();
        }

        /// <summary>Runs frames until the condition holds (true) or maxSeconds of simulated time pass (false).</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= end - 1e-4f || Application.quitRequested) return false;
                Frame();
            }
            return true;
        }

        /// <summary>Runs an action (a tap on a handler, a call of the start) on the loop's thread and scheduler, so
        /// the continuations it starts run in frame order. Calls inside a frame run at once.</summary>
        public static void Call(Action action)
        {
            if (inLoop) { action(); return; }
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            inLoop = true;
            try
            {
                var t = new Task(action);
                t.RunSynchronously(scheduler);
                if (t.IsFaulted) ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
            }
            finally
            {
                inLoop = false;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Clears the whole scene and the engine's state between tests: objects (no callbacks), time, input,
        /// the scene and Resources registries, Application's flags and log handlers; PlayerPrefs are read again from
        /// their file (what was not saved is lost). The data folder stays.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.SceneObjects()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            GameObject.ForgetAll();
            scripts.Clear(); routines.Clear(); doomed.Clear(); deferred = null;
            Action ignored;
            while (scheduler.work.TryDequeue(out ignored)) { }
            fixedAccumulator = 0f;
            quitSent = false;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            Application.Reset();
            PlayerPrefs.Load();
            Random.InitState(0);
        }

        static void FrameBody()
        {
            Time.BeginFrame(frameSeconds);
            SceneManagement.SceneManager.Step();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    ForEachScript("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }
            ForEachScript("Update");
            Drain();
            Resume();
            ForEachScript("LateUpdate");
            RunDestroys();
            if (Application.quitRequested && !quitSent)
            {
                quitSent = true;
                foreach (MonoBehaviour s in scripts.ToArray()) if (s.awoken && !s.destroyed) s.Call("OnApplicationQuit");
                PlayerPrefs.Save();
            }
        }
        static bool quitSent;

        /// <summary>Runs the Task continuations and posted callbacks queued so far.</summary>
        static void Drain()
        {
            Action work;
            for (int n = 0; n < 100000 && scheduler.work.TryDequeue(out work); n++) work();
        }

        /// <summary>Queues a service's callback (a server's answer) to run on the loop after Update, logging its
        /// exception as the engine does.</summary>
        internal static void Post(Action action) { scheduler.work.Enqueue(() => Guard(() => { action(); return null; })); }

        static bool Live(MonoBehaviour s) { return !s.destroyed && s.owner != null && s.awoken && s.enabled && s.owner.activeInHierarchy; }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = scripts.Where(s => !s.started && Live(s)).ToList();
                if (due.Count == 0) return;
                foreach (MonoBehaviour s in due)
                    if (!s.started && Live(s)) { s.started = true; s.Call("Start"); }
            }
        }

        static void ForEachScript(string message)
        {
            foreach (MonoBehaviour s in scripts.ToArray())
                if (s.started && Live(s)) s.Call(message);
        }

        // ---- scripts and objects (called by GameObject, Object, Instantiate, SceneManager) ----

        internal static void Added(MonoBehaviour s)
        {
            scripts.Add(s);
            if (deferred != null) deferred.Add(s);
            else if (s.owner.activeInHierarchy) Activate(s);
        }

        /// <summary>Awake (the first time) and OnEnable, when the script's object is active.</summary>
        internal static void Activate(MonoBehaviour s)
        {
            if (s.destroyed || !s.owner.activeInHierarchy) return;
            if (!s.awoken) { s.awoken = true; s.Call("Awake"); }
            if (s.enabled && !s.destroyed && s.owner.activeInHierarchy) s.Call("OnEnable");
        }

        /// <summary>Holds Awake/OnEnable of the scripts added while building (an instance, a scene) until it is whole.</summary>
        internal static List<MonoBehaviour> Defer()
        {
            List<MonoBehaviour> outer = deferred;
            deferred = new List<MonoBehaviour>();
            return outer;
        }
        internal static void Release(List<MonoBehaviour> outer)
        {
            List<MonoBehaviour> held = deferred;
            deferred = outer;
            foreach (MonoBehaviour s in held)
                if (outer != null) outer.Add(s); else Activate(s);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void RunDestroys()
        {
            var due = doomed.Where(d => d.Value <= Time.time + 1e-5f).ToList();
            doomed.RemoveAll(d => d.Value <= Time.time + 1e-5f);
            foreach (var d in due) if (d.Key) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> objects = go.Subtree();
                var active = objects.Select(g => g.activeInHierarchy).ToList();
                for (int i = 0; i < objects.Count; i++)
                    foreach (MonoBehaviour s in objects[i].components.OfType<MonoBehaviour>().ToList())
                    {
                        s.StopAllCoroutines();
                        if (s.awoken && s.enabled && active[i]) s.Call("OnDisable");
                    }
                foreach (GameObject g in objects)
                    foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
                        if (s.awoken) s.Call("OnDestroy");
                if (go.transform.parentTransform != null)
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                    go.transform.parentTransform.destroyedChildren.Add(go.name);
                }
                foreach (GameObject g in objects)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) { c.destroyed = true; var s = c as MonoBehaviour; if (s != null) scripts.Remove(s); }
                    GameObject.Forget(g);
                }
                return;
            }
            var script = obj as MonoBehaviour;
            if (script != null)
            {
                script.StopAllCoroutines();
                if (script.awoken && script.enabled && script.owner.activeInHierarchy) script.Call("OnDisable");
                if (script.awoken) script.Call("OnDestroy");
                scripts.Remove(script);
            }
            var component = obj as Component;
            if (component is Transform) return;
            if (component != null && component.owner != null) component.owner.components.Remove(component);
            obj.destroyed = true;
        }

        /// <summary>Runs a script call, logging (not throwing) its exception, as the engine does.</summary>
        internal static object Guard(Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // ---- coroutines ----

        internal static void StartRoutine(Coroutine c)
        {
            routines.Add(c);
            Call(() => Step(c));
        }

        static void Resume()
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && Ready(c)) Step(c);
            routines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waitFor;
            if (Time.frameCount <= c.yieldFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.Stop(); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.waitFor = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        sealed class LoopScheduler : TaskScheduler
        {
            internal readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();
            protected override void QueueTask(Task task) { work.Enqueue(() => TryExecuteTask(task)); }
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) { return inLoop && TryExecuteTask(task); }
            protected override IEnumerable<Task> GetScheduledTasks() { return new Task[0]; }
            public override int MaximumConcurrencyLevel { get { return 1; } }
        }

        sealed class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { scheduler.work.Enqueue(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { if (inLoop) d(state); else Call(() => d(state)); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>The frame's step; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float fixedDeltaTime { get; set; }
        internal static bool inFixedStep;
        static float frameDelta;

        static Time() { Reset(); }

        internal static void Reset()
        {
            time = frameDelta = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }

        internal static void BeginFrame(float step)
        {
            frameCount++;
            frameDelta = step;
            time += frameDelta;
        }
    }

    /// <summary>A running coroutine: a stack of enumerators (nested ones run inside it) and what it waits for.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal object waitFor;
        internal int yieldFrame;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }
        internal bool Runs(IEnumerator r) { return routine == r; }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }
    }

    /// <summary>Waits the given seconds of game time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>Waits the given seconds of simulated time (there is no time scale here).</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.time + waitTime;
                if (Time.time < until - 1e-5f) return true;
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    /// <summary>An operation that completes in a later frame (a scene load).</summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
