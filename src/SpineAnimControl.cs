/*
 * Static front end over SpineEntity. A shared dictionary maps each ISkeletonAnimation to one
 * SpineEntity, which GetOrCreateAnimCtl creates on first use. Every per-component operation looks
 * the entity up there and forwards to it, returning quietly when the component is null. Remove and
 * Clear destroy entities and drop them from the table, so the next call for that component creates
 * a fresh entity. The remaining helpers read animation, skin, event and bone names straight from
 * Spine skeleton data and never touch the table.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpineAnimControl
{
    /// <summary>
    /// Static, so entries persist across calls and components until Remove or Clear drops them.
    /// </summary>
    private static readonly Dictionary<ISkeletonAnimation, SpineEntity> animCtlTable = new Dictionary<ISkeletonAnimation, SpineEntity>();

    /// <summary>
    /// 播放Spine动画
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="animName"></param>
    /// <param name="isLoop"></param>
    /// <returns></returns>
    public static bool PlayAnimation(ISkeletonAnimation spineAnim, string animName, bool isLoop)
    {
        return PlayAnimation(spineAnim, animName, isLoop, null);
    }

    /// <summary>
    /// 播放Spine动画
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="animName"></param>
    /// <param name="isLoop"></param>
    /// <param name="complete">播放完成回调; 支持循环动画</param>
    /// <returns></returns>
    public static bool PlayAnimation(ISkeletonAnimation spineAnim, string animName, bool isLoop, Action complete)
    {
        // Creates and caches an entity on the first call for this component.
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return false;
        }
        //重复的动画不进行播放
        if (spineEntity.AnimationName != null && spineEntity.AnimationName.Equals(animName))
        {
            // When the entity's current animation already has this name, the call returns false
            // without restarting. Calling twice with the same name therefore leaves the running
            // animation unchanged and registers no new complete callback.
            return false;
        }

        spineEntity.PlayAnimation(animName, isLoop, complete);

        return true;
    }

    /// <summary>
    /// 重置骨骼动画
    /// </summary>
    /// <param name="spineAnim"></param>
    public static void ReloadAnimation(ISkeletonAnimation spineAnim)
    {
        ReloadAnimation(spineAnim, null);
    }

    /// <summary>
    /// A null asset is passed unchanged to SpineEntity.Reset.
    /// </summary>
    public static void ReloadAnimation(ISkeletonAnimation spineAnim, SkeletonDataAsset asset)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.Reset(asset);
    }

    /// <summary>
    /// 在人物换肤之后调用立即播放动画表现效果。
    /// </summary>
    /// <param name="spineAnim"></param>
    public static void UpdateAnimationImmediately(ISkeletonAnimation spineAnim)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.UpdateImmediately();
    }

    /// <summary>
    /// 清空动画轨道
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="trackIndex"></param>
    public static void ClearTrack(ISkeletonAnimation spineAnim, int trackIndex)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.ClearTrack(trackIndex);
    }

    /// <summary>
    /// 清空所有动画轨道
    /// </summary>
    /// <param name="spineAnim"></param>
    public static void ClearTracks(ISkeletonAnimation spineAnim)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.ClearTracks();
    }

    /// <summary>
    /// 获取默认的动画混合时间
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <returns></returns>
    public static float GetDefaultMix(ISkeletonAnimation spineAnim)
    {
        SpineEntity spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            // Returns 0 when no entity can be made, the same value as a zero mix.
            return 0;
        }

        return spineEntity.DefaultMix;
    }

    /// <summary>
    /// 配置默认动画混合时间
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="duration"></param>
    public static void SetDefaultMix(ISkeletonAnimation spineAnim, float duration)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.DefaultMix = duration;
    }

    /// <summary>
    /// 更改Spine皮肤
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="skin"></param>
    public static void ChangeSkin(ISkeletonAnimation spineAnim, string skin)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.ChangeSkin(skin);
    }

    /// <summary>
    /// 设置动画混合时间
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="fromName">开始动画</param>
    /// <param name="toName">结束动画</param>
    /// <param name="duration">播放时间</param>
    public void SetMix(ISkeletonAnimation spineAnim, string fromName, string toName, float duration)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        spineEntity.SetMix(fromName, toName, duration);
    }

    /// <summary>
    /// 设置动画Sorting
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="sortingLayer"></param>
    public static void UpdateAnimationSorting(ISkeletonAnimation spineAnim, string sortingLayer)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        // Sorting is applied only when the controller is an SKAnimCtl, which SpineEntity creates
        // for SkeletonAnimation components.
        if (spineEntity.Controller is SKAnimCtl)
        {
            (spineEntity.Controller as SKAnimCtl).UpdateSortingLayer(sortingLayer);
        }
    }

    /// <summary>
    /// 设置动画Sorting
    /// </summary>
    /// <param name="spineAnim"></param>
    /// <param name="sortingLayer"></param>
    public static void UpdateAnimationSorting(ISkeletonAnimation spineAnim, string sortingLayer, int sortingOrder)
    {
        var spineEntity = GetOrCreateAnimCtl(spineAnim);
        if (spineEntity == null)
        {
            return;
        }

        if (spineEntity.Controller is SKAnimCtl)
        {
            (spineEntity.Controller as SKAnimCtl).UpdateSortingLayer(sortingLayer, sortingOrder);
        }
    }

    /// <summary>
    /// 关闭操作
    /// </summary>
    /// <param name="spineAnim"></param>
    public static void Remove(ISkeletonAnimation spineAnim)
    {
        if (spineAnim == null)
        {
            return;
        }

        // The entity is destroyed before its key is dropped, and components that are not in the
        // table are ignored.
        if (animCtlTable.ContainsKey(spineAnim))
        {
            animCtlTable[spineAnim].Destroy();
            animCtlTable.Remove(spineAnim);
        }
    }

    /// <summary>
    /// 清空所有操作
    /// </summary>
    public static void Clear()
    {
        // Destroys every cached entity, skipping null values, then empties the table in one step
        // after the loop. Removing entries during the foreach would invalidate the enumerator.
        foreach (KeyValuePair<ISkeletonAnimation, SpineEntity> e in animCtlTable)
        {
            SpineEntity obj = e.Value;
            if (obj != null)
            {
                obj.Destroy();
            }
        }

        animCtlTable.Clear();
    }

    public static SpineEntity GetOrCreateAnimCtl(ISkeletonAnimation spineAnim)
    {
        if (spineAnim == null)
        {
            return null;
        }

        // Lookup is by key, so each component instance gets exactly one shared entity.
        if (!animCtlTable.ContainsKey(spineAnim))
        {
            SpineEntity obj = new SpineEntity(spineAnim);
            animCtlTable.Add(spineAnim, obj);
        }

        return animCtlTable[spineAnim];
    }

    /// <summary>
    /// 检查是否存在某个动画
    /// </summary>
    /// <param name="skAnim"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool HasSpineAnimation(IHasSkeletonDataAsset skAnim, string name)
    {
        if (skAnim == null)
        {
            return false;
        }

        return HasSpineAnimation(skAnim.SkeletonDataAsset, name);
    }

    /// <summary>
    /// 检查是否存在某个动画
    /// </summary>
    /// <param name="dataAsset"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool HasSpineAnimation(SkeletonDataAsset dataAsset, string name)
    {
        if (dataAsset == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // Names must match exactly, because Array.IndexOf compares the strings for equality.
        return Array.IndexOf(GetSpineAnimations(dataAsset), name) != -1;
    }

    /// <summary>
    /// 获取spine封装的动画名称
    /// </summary>
    /// <param name="dataAsset"></param>
    /// <returns></returns>
    public static string[] GetSpineAnimations(SkeletonDataAsset dataAsset)
    {
        if (dataAsset == null)
        {
            return null;
        }

        var skeletonData = dataAsset.GetSkeletonData(true);
        if (skeletonData == null)
        {
            return null;
        }

        // Names are copied in the order of skeletonData.Animations, one slot per animation.
        string[] result = new string[skeletonData.Animations.Count];
        int index = 0;
        foreach (var anim in skeletonData.Animations)
        {
            result[index] = anim.Name;
            ++index;
        }

        return result;
    }

    /// <summary>
    /// 获取spine封装的动画名称
    /// </summary>
    /// <param name="skAnim"></param>
    /// <returns></returns>
    public static string[] GetSpineAnimations(IHasSkeletonDataAsset skAnim)
    {
        if (skAnim == null)
        {
            return null;
        }

        if (skAnim.SkeletonDataAsset == null)
        {
            return null;
        }

        return GetSpineAnimations(skAnim.SkeletonDataAsset);
    }

    /// <summary>
    /// 获取spine封装的皮肤名称
    /// </summary>
    /// <param name="dataAsset"></param>
    /// <returns></returns>
    public static string[] GetSpineSkinNames(SkeletonDataAsset dataAsset)
    {
        if (dataAsset == null)
        {
            return null;
        }

        var skeletonData = dataAsset.GetSkeletonData(true);
        if (skeletonData == null)
        {
            return null;
        }

        string[] result = new string[skeletonData.Skins.Count];
        int index = 0;
        foreach (var skin in skeletonData.Skins)
        {
            result[index] = skin.Name;
            ++index;
        }

        return result;
    }

    /// <summary>
    /// 获取spine封装的皮肤名称
    /// </summary>
    /// <param name="skAnim"></param>
    /// <returns></returns>
    public static string[] GetSpineSkinNames(IHasSkeletonDataAsset skAnim)
    {
        if (skAnim == null)
        {
            return null;
        }

        if (skAnim.SkeletonDataAsset == null)
        {
            return null;
        }

        return GetSpineSkinNames(skAnim.SkeletonDataAsset);
    }

    /// <summary>
    /// Searches for the first animation with this exact name and collects its timelines whose
    /// runtime type has the same full name as EventTimeline, so derived types are excluded. An
    /// unknown name yields an empty list.
    /// </summary>
    public static List<EventTimeline> GetAnimationEvents(SkeletonDataAsset skeletonDataAsset, string animationName)
    {
        List<EventTimeline> result = new List<EventTimeline>();
        var animationStateData = skeletonDataAsset.GetAnimationStateData();
        foreach (var animation in animationStateData.SkeletonData.Animations)
        {
            if (animation.Name == animationName)
            {
                var timlines = animation.Timelines;
                foreach (var line in timlines)
                {
                    if (line.GetType().FullName == typeof(EventTimeline).FullName)
                    {
                        result.Add(line as EventTimeline);
                    }
                }
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Same search, but the is test also accepts timelines derived from EventTimeline.
    /// </summary>
    public static List<EventTimeline> GetAnimationEventTimeLines(SkeletonDataAsset skeletonDataAsset, string animationName)
    {
        List<EventTimeline> result = new List<EventTimeline>();
        var animationStateData = skeletonDataAsset.GetAnimationStateData();
        foreach (var animation in animationStateData.SkeletonData.Animations)
        {
            if (animation.Name == animationName)
            {
                var timlines = animation.Timelines;
                foreach (var line in timlines)
                {
                    if (line is EventTimeline @event)
                    {
                        result.Add(@event);
                    }
                }
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Gathers event keys whose event data has this name from every event timeline of the
    /// animation, in timeline order and then key order. Each key is a separate Event, so an event
    /// fired three times gives three entries.
    /// </summary>
    public static List<Event> GetEventDatas(SkeletonDataAsset scriptable, string animation, string eventName)
    {
        var eventLines = GetAnimationEventTimeLines(scriptable, animation);

        List<Event> result = new List<Event>();
        foreach (var eventLine in eventLines)
        {
            foreach (var e in eventLine.Events)
            {
                if (e.Data.Name == eventName)
                {
                    result.Add(e);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Reads bone names from the live skeleton instance in bone order. The component's Skeleton
    /// must already be set.
    /// </summary>
    public static List<string> GetSpineBoneNames(SkeletonAnimation animSystemSkAnim)
    {
        return animSystemSkAnim.Skeleton.Bones.Select(i => i.Data.Name).ToList();
    }
}
