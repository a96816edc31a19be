// Stand-in for More Effective Coroutines (MEC): coroutines of IEnumerator<float> run on the
// player loop's clock. RunCoroutine runs the first step at once; a yielded value is the segment's
// local time to resume at (WaitForSeconds returns now + seconds; 0f, WaitForOneFrame or any time
// already passed mean the next frame); WaitUntilDone starts another coroutine and pauses until it
// ends. The Update and LateUpdate segments follow Time.time and Time.deltaTime (time scale
// respected); SlowUpdate ticks 7 times a second of real time. Coroutines are stepped once per
// frame from EngineLoop.afterFrame. A step that throws is logged and ends its coroutine. A
// GameObject given to RunCoroutine is a layer of its instance ID.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public enum Segment { Update = 0, LateUpdate = 2, SlowUpdate = 3 }

    public struct CoroutineHandle
    {
        internal readonly int id;
        internal CoroutineHandle(int id) { this.id = id; }
        public bool IsRunning => Timing.IsRunning(this);
    }

    public static class Timing
    {
        public const float WaitForOneFrame = float.NegativeInfinity;
        const double SlowUpdateInterval = 1.0 / 7.0;
        const double Epsilon = 1e-4;

        sealed class Routine
        {
            public int id;
            public IEnumerator<float> body;
            public Segment segment;
            public int? layer;
            public string tag;
            public double resumeAt = double.NegativeInfinity;
            public CoroutineHandle waitFor;
            public int lastFrame = -1;
            public bool done;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, Routine> running = new Dictionary<int, Routine>();
        static int nextId = 1;
        static bool hooked;
        static Routine current;
        static Segment currentSegment = Segment.Update;
        static double slowLocalTime, slowDeltaTime;

        static Timing() { EngineLoop.ResetHooks += Clear; }

        static void Clear()
        {
            foreach (var r in routines) r.done = true;
            routines.Clear(); running.Clear();
            current = null; currentSegment = Segment.Update;
            slowLocalTime = slowDeltaTime = 0;
            hooked = false;     // EngineLoop.Reset dropped the afterFrame handlers
        }

        // The running segment's clock and the time since its last tick.
        static double LocalTime => currentSegment == Segment.SlowUpdate ? slowLocalTime : Time.timeAsDouble;
        public static float DeltaTime => currentSegment == Segment.SlowUpdate ? (float)slowDeltaTime : Time.deltaTime;

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) => Run(coroutine, Segment.Update, null, null);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment) => Run(coroutine, segment, null, null);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag) => Run(coroutine, Segment.Update, null, tag);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, int layer, string tag) => Run(coroutine, Segment.Update, layer, tag);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, GameObject gameObj) =>
            Run(coroutine, Segment.Update, gameObj is null ? null : gameObj.GetInstanceID(), null);

        public static float WaitForSeconds(float waitTime) => (float)(LocalTime + (float.IsNaN(waitTime) ? 0f : waitTime));

        // Starts the coroutine (its first step at once, in the caller's segment); the caller that
        // yields the result waits until it has ended.
        public static float WaitUntilDone(IEnumerator<float> newCoroutine)
        {
            var h = Run(newCoroutine, currentSegment, null, null);
            if (!IsRunning(h)) return 0f;
            if (current != null) current.waitFor = h;
            return float.NaN;
        }

        public static int KillCoroutines(CoroutineHandle handle) =>
            running.TryGetValue(handle.id, out var r) ? Kill(x => x == r) : 0;
        public static int KillCoroutines(string tag) => Kill(r => r.tag == tag);
        public static int KillCoroutines(int layer) => Kill(r => r.layer == layer);
        public static int KillCoroutines(int layer, string tag) => Kill(r => r.layer == layer && r.tag == tag);
        public static int KillCoroutines(GameObject gameObj) => gameObj is null ? 0 : KillCoroutines(gameObj.GetInstanceID());
        public static int KillCoroutines(GameObject gameObj, string tag) => gameObj is null ? 0 : KillCoroutines(gameObj.GetInstanceID(), tag);

        internal static bool IsRunning(CoroutineHandle handle) => handle.id != 0 && running.ContainsKey(handle.id);

        static int Kill(Func<Routine, bool> match)
        {
            int n = 0;
            foreach (var r in routines)
                if (!r.done && match(r)) { End(r); n++; }
            return n;
        }

        static void End(Routine r) { r.done = true; running.Remove(r.id); }

        static CoroutineHandle Run(IEnumerator<float> body, Segment segment, int? layer, string tag)
        {
            if (body == null) return default;
            if (!hooked) { hooked = true; EngineLoop.afterFrame += Tick; }
            var r = new Routine { id = nextId++, body = body, segment = segment, layer = layer, tag = tag };
            routines.Add(r);
            running[r.id] = r;
            Step(r);
            return new CoroutineHandle(r.id);
        }

        static void Step(Routine r)
        {
            var prev = current; var prevSegment = currentSegment;
            current = r; currentSegment = r.segment;
            r.lastFrame = Time.frameCount;
            r.resumeAt = double.NegativeInfinity;
            try
            {
                bool more;
                try { more = r.body.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (r.done) return;             // killed during its own step
                if (!more) { End(r); return; }
                float v = r.body.Current;
                if (!float.IsNaN(v)) { r.waitFor = default; r.resumeAt = v; }
            }
            finally { current = prev; currentSegment = prevSegment; }
        }

        static void Tick()
        {
            RunSegment(Segment.Update);
            RunSegment(Segment.LateUpdate);
            double now = Time.realtimeSinceStartupAsDouble;
            if (now - slowLocalTime >= SlowUpdateInterval - 1e-9)
            {
                slowDeltaTime = now - slowLocalTime;
                slowLocalTime = now;
                RunSegment(Segment.SlowUpdate);
            }
            routines.RemoveAll(r => r.done);
        }

        static void RunSegment(Segment segment)
        {
            var prevSegment = currentSegment;
            currentSegment = segment;
            double now = LocalTime;
            foreach (var r in routines.ToArray())
            {
                if (r.done || r.segment != segment || r.lastFrame == Time.frameCount) continue;
                if (r.waitFor.id != 0)
                {
                    if (IsRunning(r.waitFor)) continue;
                    r.waitFor = default;
                }
                else if (now + Epsilon < r.resumeAt) continue;
                Step(r);
            }
            currentSegment = prevSegment;
        }
    }
}
