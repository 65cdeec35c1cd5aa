/*
 * Extends the unlock-driven animation base by switching scene triggers on. While it checks, the
 * base class calls the three per-game hooks for each unlocked game id, and then calls
 * PlayAnimation once, telling it whether an animation id was newly unlocked. Here the hooks turn
 * on the triggers of matching TriggerData entries, and PlayAnimation turns on the class-level
 * triggers. When a hook returns true, the base class stops its loop over game ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Clover;
using Clover.Audio;
using UnityEngine;

public class AnimationControll : BaseAnimControl
{
    /// <summary>
    /// Played only on the first-time path of PlayAnimation; a null or empty id skips the sound.
    /// </summary>
    [AudioId] public string firstTimeUnlockAudio;
    public TriggerObject firstTimeTrigger;
    public TriggerObject otherTimeTrigger;
    public TriggerObject bothTrigger;

    /// <summary>
    /// Each hook walks this list in order. An entry matches when its gameIds contains the game id
    /// passed in, and several entries may match the same id.
    /// </summary>
    public List<TriggerData> triggerDatas;

    protected override void PlayAnimation(bool firstTime)
    {
        base.PlayAnimation(firstTime);

        // firstTime is true only when the base check newly unlocked an animation id; that call may
        // arrive delayPlayAnim seconds later through Invoke.
        if (firstTime)
        {
            firstTimeTrigger.TurnOn();
            if (!string.IsNullOrEmpty(firstTimeUnlockAudio))
            {
                Visitor.Audio.Sound.Play(firstTimeUnlockAudio);
            }
        }
        else
        {
            otherTimeTrigger.TurnOn();
        }

        // Runs on both paths, after the first-time or repeat trigger.
        bothTrigger.TurnOn();
    }

    [Serializable]
    public class TriggerData
    {
        [SerializeField] public List<string> gameIds;
        private IEnumerable GameIdList => Visitor.GameData.GameIds;

        public TriggerObject firstTimeTrigger;
        public TriggerObject otherTimeTrigger;
        public TriggerObject bothTrigger;
        /// <summary>
        /// When set, a match on this entry makes the hook return true. That skips later entries and
        /// ends the base loop over game ids, though OnBothUnlockPlay still runs for the current id.
        /// </summary>
        public bool isBreak;
    }

    /// <summary>
    /// 解锁时播放动画(动画Id第一次解锁)。
    /// </summary>
    /// <param name="gameId"></param>
    /// <returns>是否终止后续判断</returns>
    protected override bool OnFirstTimeUnlockPlay(string gameId)
    {
        base.OnFirstTimeUnlockPlay(gameId);
        // Example: entry A has ids x and y, and entry B has id x with isBreak set. For gameId x,
        // A's trigger turns on, then B's, and true is returned. For gameId y, only A's trigger
        // fires and false is returned.
        foreach (var triggerData in triggerDatas)
        {
            if (triggerData.gameIds.Contains(gameId))
            {
                // A null trigger is skipped, but isBreak on the same entry is still honoured.
                if (triggerData.firstTimeTrigger != null)
                {
                    triggerData.firstTimeTrigger.TurnOn();
                }

                if (triggerData.isBreak)
                {
                    return true;
                }
            }
        }

        return false;
    }
    protected override bool OnOtherTimeUnlockPlay(string gameId)
    {
        base.OnOtherTimeUnlockPlay(gameId);

        foreach (var triggerData in triggerDatas)
        {
            if (triggerData.gameIds.Contains(gameId))
            {
                if (triggerData.otherTimeTrigger != null)
                    {
                        triggerData.otherTimeTrigger.TurnOn();
                    }

                if (triggerData.isBreak)
                {
                    return true;
                }
            }
        }
        

        return false;
    }

    protected override bool OnBothUnlockPlay(string gameId)
    {
        base.OnBothUnlockPlay(gameId);

        foreach (var triggerData in triggerDatas)
        {
            if (triggerData.gameIds.Contains(gameId))
            {
                if (triggerData.bothTrigger != null)
                {
                    triggerData.bothTrigger.TurnOn();
                }

                if (triggerData.isBreak)
                {
                    return true;
                }
            }
        }
        

        return false;
    }
}
