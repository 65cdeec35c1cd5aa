// Stand-in for the Spine runtime's data and skeleton: animations with a duration and event keys, skins, bones, events and mixes, without any pose.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    // Spine's own list type; the game only counts and iterates it.
    public class ExposedList<T> : List<T> { }

    public class SkeletonData
    {
        public string Name { get; set; }
        public ExposedList<BoneData> Bones { get; } = new ExposedList<BoneData>();
        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();
        public ExposedList<EventData> Events { get; } = new ExposedList<EventData>();
        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        // Like the runtime, a null name is an error and an unknown one gives null.
        public Skin FindSkin(string skinName) => Skins.FirstOrDefault(s => s.Name == Check(skinName));
        public EventData FindEvent(string eventDataName) => Events.FirstOrDefault(e => e.Name == Check(eventDataName));
        public Animation FindAnimation(string animationName) => Animations.FirstOrDefault(a => a.Name == Check(animationName));

        static string Check(string name) => name ?? throw new ArgumentNullException(nameof(name));
    }

    public class BoneData
    {
        public string Name { get; }
        public BoneData(string name) { Name = name; }
    }

    public class Bone
    {
        public BoneData Data { get; }
        public Bone(BoneData data) { Data = data; }
    }

    public class Skin
    {
        public string Name { get; }
        public Skin(string name) { Name = name; }
    }

    public class EventData
    {
        public string Name { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public string AudioPath { get; set; }
        public float Volume { get; set; } = 1f;
        public float Balance { get; set; }
        public EventData(string name) { Name = name; }
    }

    // One key of an event timeline: starts with the event's default values, a key may override them.
    public class Event
    {
        public EventData Data { get; }
        public float Time { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public float Volume { get; set; }
        public float Balance { get; set; }

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data ?? throw new ArgumentNullException(nameof(data));
            Int = data.Int;
            Float = data.Float;
            String = data.String;
            Volume = data.Volume;
            Balance = data.Balance;
        }
    }

    public abstract class Timeline { }

    public class EventTimeline : Timeline
    {
        public Event[] Events { get; }
        public EventTimeline(Event[] events) { Events = events; }
    }

    public class Animation
    {
        Event[] m_Keys;

        public string Name { get; }
        public float Duration { get; set; }
        public ExposedList<Timeline> Timelines { get; }

        public Animation(string name, ExposedList<Timeline> timelines, float duration)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Timelines = timelines ?? throw new ArgumentNullException(nameof(timelines));
            Duration = duration;
        }

        // Every event key of the animation's event timelines, in time order.
        internal Event[] Keys => m_Keys ??= Timelines.OfType<EventTimeline>().SelectMany(t => t.Events).OrderBy(e => e.Time).ToArray();

        public override string ToString() => Name;
    }

    // The skeleton of one component: its data, bones and current skin. Poses are not kept, so the setup-pose calls do nothing.
    public class Skeleton
    {
        public SkeletonData Data { get; }
        public ExposedList<Bone> Bones { get; } = new ExposedList<Bone>();
        public Skin Skin { get; set; }

        public Skeleton(SkeletonData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
            foreach (var b in data.Bones) Bones.Add(new Bone(b));
        }

        public void SetSkin(string skinName)
        {
            var skin = Data.FindSkin(skinName);
            if (skin == null) throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
            SetSkin(skin);
        }

        public void SetSkin(Skin newSkin) => Skin = newSkin;

        public void SetSlotsToSetupPose() { }
    }

    // Mix durations between animations: no blending is done, so a mix is only checked against the animations.
    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; }
        public float DefaultMix { get; set; }

        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData ?? throw new ArgumentNullException(nameof(skeletonData));
        }

        public void SetMix(string fromName, string toName, float duration)
        {
            if (SkeletonData.FindAnimation(fromName) == null) throw new ArgumentException("Animation not found: " + fromName, nameof(fromName));
            if (SkeletonData.FindAnimation(toName) == null) throw new ArgumentException("Animation not found: " + toName, nameof(toName));
        }
    }
}
