// Stand-in for Unity's player loop, on simulated time: the start (the host) and the tests step it
// frame by frame. One frame: Start for new behaviours, Update, Invoke calls that are due,
// coroutines, LateUpdate, then the objects destroyed during the frame. Also Time, coroutines and
// the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float DefaultFrameTime = 1f / 30f;

        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly List<Action> mainThreadActions = new List<Action>();

        public static bool quitRequested { get; internal set; }

        // The game ends (the host's quit or the end of its input, or Application.Quit): as Unity
        // does then, the PlayerPrefs are written.
        public static void Quit() { quitRequested = true; PlayerPrefs.Save(); }

        // Called once per frame after LateUpdate; the stand-ins that run on their own clock use it.
        public static event Action afterFrame;

        // Runs on the next frame, on the loop's thread (for callbacks from other threads).
        public static void RunOnMainThread(Action a) { lock (mainThreadActions) mainThreadActions.Add(a); }

        public static void Step() => Step(DefaultFrameTime);

        public static void Step(float dt)
        {
            Time.Advance(dt);
            List<Action> pending;
            lock (mainThreadActions) { pending = mainThreadActions.ToList(); mainThreadActions.Clear(); }
            foreach (var a in pending) Guard(a);

            for (int pass = 0; pass < 8; pass++)
            {
                var starting = Scene.Behaviours.Where(b => !b.started && b.awoken && b.isActiveAndEnabled).ToList();
                if (starting.Count == 0) break;
                foreach (var b in starting)
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; Messages.Call(b, "Start"); }
            }
            foreach (var b in Scene.Behaviours.ToList())
                if (b.started && b.isActiveAndEnabled) Messages.Call(b, "Update");

            RunInvokes();
            RunCoroutines();

            foreach (var b in Scene.Behaviours.ToList())
                if (b.started && b.isActiveAndEnabled) Messages.Call(b, "LateUpdate");

            var ev = afterFrame;
            if (ev != null) Guard(ev);
            ProcessDestroyQueue();
        }

        // Steps frames until that much simulated time has passed.
        public static void Run(float seconds, float dt = DefaultFrameTime)
        {
            double end = Time.unscaledTimeAsDouble + seconds - dt * 0.5;
            while (Time.unscaledTimeAsDouble < end && !quitRequested) Step(dt);
        }

        // Forgets every object and pending call, as when the process ends (no callbacks run);
        // the tests use it to start the game again.
        public static void Reset()
        {
            Scene.Reset();
            invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
            lock (mainThreadActions) mainThreadActions.Clear();
            afterFrame = null;
            quitRequested = false;
            Time.Reset();
            Random.InitState(0);
            PlayerPrefs.Reload();
            Application.ResetState();
            ResetHooks?.Invoke();
        }

        // The stand-ins with state of their own clear it here.
        public static event Action ResetHooks;

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.destroyQueued && t <= 0f) return;
            obj.destroyQueued = true;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void ProcessDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.due <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) if (d.obj) Scene.DestroyNow(d.obj);
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (Messages.Find(owner.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
                if (i.repeat > 0f && !i.owner.isActiveAndEnabled) continue;
                var m = Messages.Find(i.owner.GetType(), i.method, 0);
                Messages.Invoke(i.owner, m, null);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            c.Resume();
            return c;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner).ToList()) c.Stop();
            coroutines.RemoveAll(c => c.done);
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (!c.owner) { c.Stop(); continue; }
                if (c.IsWaiting()) continue;
                c.Resume();
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly IEnumerator root;
        readonly string name;
        object waitingOn;
        double resumeAt = double.NegativeInfinity;
        int frameStarted;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner; root = routine; this.name = name;
            stack.Push(routine);
        }

        internal void Stop() { done = true; stack.Clear(); }

        internal bool IsWaiting()
        {
            if (frameStarted == Time.frameCount) return true;
            switch (waitingOn)
            {
                case null: break;
                case Coroutine c: if (!c.done) return true; break;
                case AsyncOperation op: if (!op.isDone) return true; break;
            }
            waitingOn = null;
            return Time.timeAsDouble < resumeAt - 1e-6;
        }

        internal void Resume()
        {
            frameStarted = -1;
            resumeAt = double.NegativeInfinity;
            while (!done && stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: resumeAt = Time.timeAsDouble + w.seconds; break;
                    case Coroutine c: waitingOn = c; break;
                    case AsyncOperation op: waitingOn = op; break;
                }
                frameStarted = Time.frameCount;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// Handlers run only inside Complete, so a handler added after the operation is done never
        /// runs. Every ResourceRequest from Resources.LoadAsync is done before it is returned. In
        /// Unity, a handler added after completion is called at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        static double _time, _unscaled, _realtime;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)_time;
        public static double timeAsDouble => _time;
        public static float unscaledTime => (float)_unscaled;
        public static double unscaledTimeAsDouble => _unscaled;
        public static float realtimeSinceStartup => (float)_realtime;
        public static double realtimeSinceStartupAsDouble => _realtime;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            _time += deltaTime;
            _unscaled += dt;
            // Real time here advances by the simulated frame time passed to Step, not by the wall
            // clock as in Unity.
            _realtime += dt;
        }

        internal static void Reset()
        {
            _time = _unscaled = _realtime = 0; frameCount = 0; timeScale = 1f; deltaTime = unscaledDeltaTime = 0f;
        }
    }
}
