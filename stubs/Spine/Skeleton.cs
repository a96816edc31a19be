// Stand-in for the spine-csharp 3.x runtime's skeleton side: SkeletonData (animations with their
// events, skins, slots), Skeleton (colour, flip, skin, slots), Slot, Bone, Skin, Animation, Event.
// Nothing is drawn or deformed: a slot's bone stays at its setup position (times the data scale),
// mirrored in x when the skeleton is flipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Spine
{
    public class Animation
    {
        internal readonly List<Event> events = new List<Event>();   // by time, file order for equal times
        internal Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; }
        public override string ToString() => Name;

        // The keyed events in (lastTime, time], as spine's event timeline gives them; a looping
        // track that wrapped gives the rest of the previous pass first.
        internal void CollectEvents(float lastTime, float time, bool loop, List<Event> fired)
        {
            if (loop && Duration != 0f)
            {
                time %= Duration;
                if (lastTime > 0f) lastTime %= Duration;
            }
            if (lastTime > time)
            {
                foreach (var e in events) if (e.Time > lastTime) fired.Add(e);
                lastTime = -1f;
            }
            foreach (var e in events) if (e.Time > lastTime && e.Time <= time) fired.Add(e);
        }
    }

    // An event keyed in an animation; the game reads its name through ToString().
    public class Event
    {
        readonly string name;
        internal Event(string name, float time) { this.name = name; Time = time; }
        internal float Time { get; }
        public override string ToString() => name;
    }

    public class Skin
    {
        internal Skin(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    public class Bone
    {
        readonly Skeleton skeleton;
        readonly float x, y;
        internal Bone(Skeleton skeleton, float x, float y) { this.skeleton = skeleton; this.x = x; this.y = y; }
        public float WorldX => skeleton.FlipX ? -x : x;
        public float WorldY => y;
    }

    public class Slot
    {
        readonly string name;
        public readonly Bone bone;
        internal Slot(string name, Bone bone) { this.name = name; this.bone = bone; }
        public override string ToString() => name;
    }

    public class SkeletonData
    {
        internal readonly List<Animation> animations = new List<Animation>();
        internal readonly List<Skin> skins = new List<Skin>();
        internal readonly List<(string name, float x, float y)> slots = new List<(string, float, float)>();

        public Animation FindAnimation(string animationName) => animations.FirstOrDefault(a => a.Name == animationName);
        public Skin FindSkin(string skinName) => skins.FirstOrDefault(s => s.Name == skinName);

        // The placeholder text format, one entry a line ('#' starts a comment):
        //   scale <s>                  the asset's scale (read by SkeletonDataAsset)
        //   skin <name>
        //   slot <name> <x> <y>        a slot on a bone of its own at (x, y), in skeleton units
        //   animation <name> <duration>
        //   event <time> <name>        an event keyed in the animation above
        // Slot positions are multiplied by `scale` when the data is built, as spine-unity's
        // loader does.
        internal static SkeletonData Parse(string text, float scale, string assetName)
        {
            var data = new SkeletonData();
            Animation current = null;
            foreach (var raw in (text ?? "").Split('\n'))
            {
                var line = raw.Trim();
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash).Trim();
                if (line.Length == 0) continue;
                var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                switch (p[0])
                {
                    case "scale": break;
                    case "skin": data.skins.Add(new Skin(p[1])); break;
                    case "slot": data.slots.Add((p[1], Num(p[2]) * scale, Num(p[3]) * scale)); break;
                    case "animation": data.animations.Add(current = new Animation(p[1], Num(p[2]))); break;
                    case "event":
                        if (current == null) goto default;
                        var e = new Event(p[2], Num(p[1]));
                        int at = current.events.FindLastIndex(x => x.Time <= e.Time);
                        current.events.Insert(at + 1, e);
                        break;
                    default:
                        if (!line.EndsWith("SkeletonDataAsset")) UnityEngine.Debug.LogWarning("skeleton data " + assetName + ": skipped line '" + line + "'");
                        break;
                }
            }
            return data;
        }

        internal static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    }

    public class Skeleton
    {
        public readonly SkeletonData data;
        readonly List<Slot> slots = new List<Slot>();

        internal Skeleton(SkeletonData data)
        {
            this.data = data;
            foreach (var s in data.slots) slots.Add(new Slot(s.name, new Bone(this, s.x, s.y)));
        }

        public float A { get; set; } = 1f;
        public bool FlipX { get; set; }
        public Skin Skin { get; private set; }

        public Slot FindSlot(string slotName) => slots.FirstOrDefault(s => s.ToString() == slotName);

        public void SetSkin(string skinName)
        {
            Skin = data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
        }

        // Bones and slots back to the setup pose; here nothing ever moves them from it.
        public void SetToSetupPose() { }
    }
}
