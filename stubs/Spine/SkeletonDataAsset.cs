// Stand-in for spine-unity's SkeletonDataAsset, its interfaces and the inspector attributes the game uses: a ScriptableObject listing animations (name, duration, event keys), skins, events and bones, read from a .asset.json.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public interface ISkeletonAnimation
    {
        Skeleton Skeleton { get; }
    }

    public interface IHasSkeletonDataAsset
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
    }

    // Inspector pickers for names from the skeleton data of the field named by dataField; nothing at run time.
    public class SpineAnimation : PropertyAttribute
    {
        public string dataField;

        public SpineAnimation(string startsWith = "", string dataField = "") { this.dataField = dataField; }
    }

    public class SpineName : PropertyAttribute
    {
        public string dataField;
        public SpineName(string dataField = "") { this.dataField = dataField; }
    }

    public class SpineSkinName : PropertyAttribute
    {
        public SpineSkinName(string dataField = "") { }
    }

    public class SpineEventName : PropertyAttribute
    {
        public SpineEventName(string dataField = "") { }
    }

    // The asset's JSON, e.g. {"$type": "SkeletonDataAsset", "defaultMix": 0.1, "skins": ["default", "red"], "bones": ["root"],
    // "events": [{"name": "step", "audioPath": "step.wav", "volume": 0.8}],
    // "animations": [{"name": "walk", "duration": 1.2, "events": [{"name": "step", "time": 0.6, "intValue": 2}]}]}
    public class SkeletonDataAsset : ScriptableObject
    {
        [Serializable]
        public class AnimationInfo
        {
            public string name;
            public float duration;
            public List<EventKey> events = new List<EventKey>();
        }

        // A key may leave values out; they then come from the event's defaults.
        [Serializable]
        public class EventKey
        {
            public string name;
            public float time;
            public int? intValue;
            public float? floatValue;
            public string stringValue;
            public float? volume;
            public float? balance;
        }

        [Serializable]
        public class EventInfo
        {
            public string name;
            public int intValue;
            public float floatValue;
            public string stringValue;
            public string audioPath;
            public float volume = 1f;
            public float balance;
        }

        // An animation without a duration lasts this long.
        const float DefaultDuration = 1f;

        public List<AnimationInfo> animations = new List<AnimationInfo>();
        public List<string> skins = new List<string>();
        public List<EventInfo> events = new List<EventInfo>();
        public List<string> bones = new List<string>();
        public float defaultMix;

        [NonSerialized] SkeletonData m_SkeletonData;
        [NonSerialized] AnimationStateData m_StateData;

        // Built once from the lists. There is always a "default" skin and at least a "root" bone.
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (m_SkeletonData != null) return m_SkeletonData;
            var data = new SkeletonData { Name = name };
            var boneNames = bones != null && bones.Count > 0 ? bones : new List<string> { "root" };
            foreach (var b in boneNames) data.Bones.Add(new BoneData(b));
            if (skins == null || !skins.Contains("default")) data.Skins.Add(new Skin("default"));
            foreach (var s in skins ?? new List<string>()) data.Skins.Add(new Skin(s));
            foreach (var e in events ?? new List<EventInfo>())
            {
                data.Events.Add(new EventData(e.name)
                {
                    Int = e.intValue, Float = e.floatValue, String = e.stringValue,
                    AudioPath = e.audioPath, Volume = e.volume, Balance = e.balance
                });
            }
            foreach (var a in animations ?? new List<AnimationInfo>())
            {
                var keys = new List<Event>();
                foreach (var k in a.events ?? new List<EventKey>())
                {
                    var eventData = data.FindEvent(k.name);
                    if (eventData == null) data.Events.Add(eventData = new EventData(k.name));
                    var key = new Event(k.time, eventData);
                    if (k.intValue.HasValue) key.Int = k.intValue.Value;
                    if (k.floatValue.HasValue) key.Float = k.floatValue.Value;
                    if (k.stringValue != null) key.String = k.stringValue;
                    if (k.volume.HasValue) key.Volume = k.volume.Value;
                    if (k.balance.HasValue) key.Balance = k.balance.Value;
                    keys.Add(key);
                }
                var timelines = new ExposedList<Timeline>();
                if (keys.Count > 0) timelines.Add(new EventTimeline(keys.ToArray()));
                data.Animations.Add(new Animation(a.name, timelines, a.duration > 0f ? a.duration : DefaultDuration));
            }
            return m_SkeletonData = data;
        }

        public AnimationStateData GetAnimationStateData()
            => m_StateData ??= new AnimationStateData(GetSkeletonData(false)) { DefaultMix = defaultMix };
    }
}
