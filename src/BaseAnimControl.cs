/*
 * Watches a set of game ids and, when one is unlocked, marks its matching animation id as unlocked
 * and plays an animation. It checks on start, again on each enable after start, and on each unlock
 * event for one of its own ids; for an event it passes that id so only that id is examined. For
 * each unlocked id, CheckPlay calls either the first-time hook or the repeat hook, then the both
 * hook, and it stops when a hook asks to. Afterwards PlayAnimation runs once, and it is delayed by
 * delayPlayAnim only on a first unlock.
 */
using System.Collections;
using System.Collections.Generic;
using Clover;
using Sirenix.OdinInspector;
using UnityEngine;

public class BaseAnimControl : BaseObject, IGameId
{
    /// <summary>
    /// Order matters: CheckPlay visits ids in this order, and with customAnimId set the same index
    /// picks the animation id from customAnimIds.
    /// </summary>
    [SerializeField] public List<string> gameIds;
    private IEnumerable GameIdList => Visitor.GameData.GameIds;
    [SerializeField] public bool customAnimId;

    [SerializeField, ShowIf("customAnimId")]
    public List<string> customAnimIds;

    public float delayPlayAnim;
    [ShowInInspector] private IEnumerable AnimIdList => Visitor.GameData.AnimIds;

    protected override void OnStart()
    {
        base.OnStart();

        CheckPlay();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The listener is attached only while the component is enabled, so unlocks that happen
        // while it is disabled are caught by the re-check below on the next enable.
        Visitor.GameEvent.AddListener<string>("Event_UnlockGame", OnUnlockGame);
        if (isStarted)
        {
            CheckPlay();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Visitor.GameEvent.RemoveListener<string>("Event_UnlockGame", OnUnlockGame);
    }

    private void Unlock()
    {
        foreach (var gameId in gameIds)
        {
            Visitor.GameSaveData.UnlockGame(gameId);
        }
    }

    private void OnUnlockGame(string gid)
    {
        if (gameIds.Contains(gid))
        {
            CheckPlay(gid);
        }
    }

    /// <summary>
    /// An empty unlockGameId checks every id; a non-empty one limits the loop to that id. Example:
    /// ids a and b are both unlocked, a's animation id is already unlocked and b's is not. a takes
    /// the repeat hook, b unlocks its animation id and takes the first-time hook, so firstTime ends
    /// true and the first-time animation plays.
    /// </summary>
    private void CheckPlay(string unlockGameId = "")
    {
        bool firstTime = false;
        bool hasUnlocked = false;
        foreach (var gameId in gameIds)
        {
            if (!string.IsNullOrEmpty(unlockGameId) && gameId != unlockGameId)
            {
                continue;
            }

            if (IsUnlock(gameId))
            {
                bool isBreakOut = false;

                hasUnlocked = true;

                var animId = GetMatchAnimId(gameId);
                // The animation id is recorded as unlocked before any animation plays, so the next
                // check for this id takes the repeat path.
                if (!Visitor.GameSaveData.AnimIdIsUnlock(animId))
                {
                    //动画触发的解锁
                    Visitor.GameSaveData.UnlockAnimationId(animId);
                    firstTime = true;

                    isBreakOut = OnFirstTimeUnlockPlay(gameId);
                }
                else
                {
                    isBreakOut = OnOtherTimeUnlockPlay(gameId);
                }

                // The both hook runs for every unlocked id it reaches, even when the first hook
                // already asked to stop; a true from either hook ends the loop.
                var isBothBreakOut = OnBothUnlockPlay(gameId);
                if (!isBreakOut)
                {
                    isBreakOut = isBothBreakOut;
                }

                if (isBreakOut)
                {
                    break;
                }
            }
        }


        // A single first-time unlock in the loop sends the whole call down the first-time path,
        // even if other ids were repeats.
        if (hasUnlocked)
        {
            if (!firstTime)
            {
                PlayAnimation(false);
            }
            else
            {
                if (delayPlayAnim > 0)
                {
                    // Cancelling first means repeated checks within the delay queue only one
                    // first-time playback.
                    CancelInvoke(nameof(DelayPlayFirstAnimation));
                    Invoke(nameof(DelayPlayFirstAnimation), delayPlayAnim);
                }
                else
                {
                    DelayPlayFirstAnimation();
                }
            }
        }
    }

    /// <summary>
    /// 解锁时播放动画(动画Id第一次解锁)。
    /// </summary>
    /// <param name="gameId"></param>
    /// <returns>是否终止后续判断</returns>
    protected virtual bool OnFirstTimeUnlockPlay(string gameId)
    {
        return false;
    }

    protected virtual bool OnOtherTimeUnlockPlay(string gameId)
    {
        return false;
    }
    
    protected virtual bool OnBothUnlockPlay(string gameId)
    {
        return false;
    }

    private string GetMatchAnimId(string gameId)
    {
        if (!customAnimId)
        {
            return Visitor.GameData.GetGameIdMatchAnimId(gameId);
        }

        var index = gameIds.IndexOf(gameId);
        // Example: gameIds a, b and c with customAnimIds p and q. a gives p and b gives q; c has
        // index 2, which is above 1, so an error is logged and an empty string is returned.
        if (index <= customAnimIds.Count - 1)
        {
            return customAnimIds[index];
        }

        Debug.LogError("未配置对应的AnimId");
        return "";
    }

    private void DelayPlayFirstAnimation()
    {
        PlayAnimation(true);
    }

    protected bool IsUnlock(string gameId)
    {
        return Visitor.GameSaveData.GameIsUnLock(gameId);
    }

    protected virtual void PlayAnimation(bool firstTime)
    {
    }

    public List<string> GameIds => gameIds;
}
