// Stand-in for the spine-csharp 3.x AnimationState: tracks of entries (SetAnimation replaces,
// AddAnimation queues after the last entry, with spine's delay rule), advanced by Update(delta)
// and applied by Apply, which raises the keyed events whose times were passed, in order, after all
// tracks are applied (so a handler may change the tracks). A non-looping entry holds its last frame
// until replaced or cleared; a looping one wraps and raises its events on each pass. No mixing.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry next;
        internal float delay, trackLast = -1f, nextTrackLast = -1f, animationLast = -1f, nextAnimationLast = -1f;

        internal TrackEntry(Animation animation, bool loop) { Animation = animation; Loop = loop; }

        public Animation Animation { get; }
        public bool Loop { get; }
        public float TrackTime { get; internal set; }

        internal float AnimationTime
        {
            get
            {
                float duration = Animation.Duration;
                if (Loop) return duration == 0f ? 0f : TrackTime % duration;
                return Math.Min(TrackTime, duration);
            }
        }

        public override string ToString() => Animation.Name;
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);
        public event TrackEntryEventDelegate Event;

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(Find(animationName), loop);
            Expand(trackIndex);
            tracks[trackIndex] = entry;
            return entry;
        }

        // delay <= 0 counts from the end of the last queued entry (the end of its current pass
        // when it loops), as spine does.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry(Find(animationName), loop);
            Expand(trackIndex);
            var last = tracks[trackIndex];
            if (last == null) tracks[trackIndex] = entry;
            else
            {
                while (last.next != null) last = last.next;
                last.next = entry;
                if (delay <= 0f)
                {
                    float duration = last.Animation.Duration;
                    if (duration == 0f) delay = last.TrackTime;
                    else if (last.Loop) delay += duration * (1 + (int)(last.TrackTime / duration));
                    else delay += Math.Max(duration, last.TrackTime);
                }
            }
            entry.delay = delay;
            return entry;
        }

        public void ClearTracks() => tracks.Clear();
        public void ClearTrack(int trackIndex) { if (trackIndex >= 0 && trackIndex < tracks.Count) tracks[trackIndex] = null; }

        Animation Find(string animationName) =>
            data.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));

        void Expand(int trackIndex)
        {
            if (trackIndex < 0) throw new ArgumentOutOfRangeException(nameof(trackIndex));
            while (tracks.Count <= trackIndex) tracks.Add(null);
        }

        // Advances each track by delta (seconds times the caller's time scale); a queued entry
        // takes over once the current one's track time reaches its delay.
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var current = tracks[i];
                if (current == null) continue;
                current.animationLast = current.nextAnimationLast;
                current.trackLast = current.nextTrackLast;
                float currentDelta = delta;
                if (current.delay > 0f)
                {
                    current.delay -= currentDelta;
                    if (current.delay > 0f) continue;
                    currentDelta = -current.delay;
                    current.delay = 0f;
                }
                var next = current.next;
                if (next != null)
                {
                    float nextTime = current.trackLast - next.delay;
                    if (nextTime >= 0f)
                    {
                        next.delay = 0f;
                        next.TrackTime = nextTime + delta;
                        tracks[i] = next;
                        continue;
                    }
                }
                current.TrackTime += currentDelta;
            }
        }

        // Raises the events passed since the last Apply on every track.
        internal void Apply()
        {
            var fired = new List<(TrackEntry, Spine.Event)>();
            var events = new List<Spine.Event>();
            foreach (var current in tracks)
            {
                if (current == null || current.delay > 0f) continue;
                float animationTime = current.AnimationTime;
                events.Clear();
                current.Animation.CollectEvents(current.animationLast, animationTime, current.Loop, events);
                foreach (var e in events) if (e.Time <= current.Animation.Duration) fired.Add((current, e));
                current.nextAnimationLast = animationTime;
                current.nextTrackLast = current.TrackTime;
            }
            foreach (var (entry, e) in fired) Event?.Invoke(entry, e);
        }
    }
}
