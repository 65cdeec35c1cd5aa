using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
public class TriggersAndSpineTests : GameTest
{
    static void Check(bool condition, string what) => Assert.True(condition, what);

    [Fact]
    public void TriggerChainFiresItsTargetsInOrderWithItsDelaysAndTurnsOffAgain()
    {
        var log = new List<string>();
        var root = Inactive("Root");
        var target = Inactive("Target");
        var play = new GameObject("Play").AddComponent<PlayTriggers>();
        play.turnOnDelay = 0.5f;
        var active = new GameObject("Active").AddComponent<ActiveTrigger>();
        active.target = target;
        var msg = new GameObject("Msg").AddComponent<EgoMessage>();
        msg.handles.AddListener(() => log.Add("msg@" + Time.frameCount));
        var wait = new GameObject("Wait").AddComponent<WaitTrigger>();
        wait.delay = 1f;
        var msg2 = new GameObject("Msg2").AddComponent<EgoMessage>();
        msg2.handles.AddListener(() => log.Add("msg2@" + Time.frameCount));
        wait.triggers = new TriggerObject[] { msg2 };
        play.triggers = new TriggerObject[] { active, msg, wait };
        // The starter is added and the root activated only after the whole chain is wired up.
        var starter = root.AddComponent<TriggerOnStart>();
        starter.triggers = new TriggerObject[] { play };
        root.SetActive(true);
        Engine.Step();
        // After one step, play is on, but its handling waits for turnOnDelay: 0.5 s, which is 30
        // frames.
        Check(play.IsTurnOn && !play.HasTurnOn && !target.activeSelf, "turned on, handle pending for the delay");
        Engine.Run(29);
        Check(!target.activeSelf, "not yet at 0.5s-1frame: " + Time.time);
        // These two frames cross the 30-frame mark: the target is shown and msg fires.
        Engine.Run(2);
        Check(target.activeSelf && log.Count == 1, "at 0.5s target shown and msg fired: " + string.Join(",", log) + " t=" + Time.time);
        // The wait's delay of 1 s is 60 frames; one extra frame covers the boundary.
        Engine.Run(61);
        Check(log.Count == 2, "wait fired msg2 after 1s more: " + string.Join(",", log));
        play.turnOffDelay = 0.25f;
        play.TurnOff();
        // The turnOffDelay of 0.25 s is 15 frames, so the target is still shown at 14 frames and
        // hidden by 16.
        Engine.Run(14);
        Check(target.activeSelf, "off pending for 0.25s");
        Engine.Run(2);
        // Turning off does not fire the messages again.
        Check(!target.activeSelf && log.Count == 2, "target hidden after off delay");
    }

    [Fact]
    public void TriggerAreaRaisesEnterAndExitForTaggedCollidersOnly()
    {
        int enter = 0, exit = 0;
        var areaGo = new GameObject("Area");
        var box = areaGo.AddComponent<BoxCollider2D>(); box.isTrigger = true; box.size = new Vector2(2, 2);
        var area = areaGo.AddComponent<TriggerArea>();
        area.filterTag = "Player";
        area.enterHandles.AddListener(() => enter++);
        area.exitHandles.AddListener(() => exit++);
        var player = new GameObject("Player"); player.tag = "Player";
        player.AddComponent<BoxCollider2D>();
        player.transform.position = new Vector3(10, 0, 0);
        var other = new GameObject("Other");
        other.AddComponent<BoxCollider2D>();
        other.transform.position = new Vector3(10, 0, 0);
        // Both colliders start at x = 10, outside the 2x2 box, which spans -1 to 1 around the
        // origin.
        Engine.Step();
        other.transform.position = Vector3.zero;
        Engine.Step(); Engine.Step();
        Check(enter == 0 && exit == 0, "untagged collider ignored");
        // x = 0.5 overlaps the box, so the tagged collider enters.
        player.transform.position = new Vector3(0.5f, 0, 0);
        Engine.Step();
        Check(enter == 1 && area.IsTriggerIn, "tagged enter");
        Engine.Step();
        Check(enter == 1, "no repeat enter");
        player.transform.position = new Vector3(10, 0, 0);
        Engine.Step();
        Check(exit == 1 && !area.IsTriggerIn, "tagged exit");
        other.transform.position = new Vector3(10, 0, 0);
        // The untagged collider never counted as inside, so its leaving adds no exit.
        Engine.Step();
        Check(exit == 1, "untagged exit ignored (area empty) " + exit);
    }

    [Fact]
    public void PhysicsCheckAheadOfItsTargetTurnsWithTheTargetsFacing()
    {
        var ahead = new GameObject("Ahead"); ahead.AddComponent<BoxCollider2D>(); ahead.transform.position = new Vector3(2, 0, 0);
        var behind = new GameObject("Behind"); behind.AddComponent<BoxCollider2D>(); behind.transform.position = new Vector3(-2, 0, 0);
        // The center is an offset from the target, and checkLayer -1 checks every layer. A
        // negative x scale mirrors the offset to (-2, 0).
        var check = new PhyCheckParam { target = new GameObject("Hero").transform, center = new Vector2(2, 0), checkLayer = -1 };
        Check(check.CheckHit(PhyCheckParam.PhysicsType.Rectange) == ahead, "facing right checks the right");
        check.target.localScale = new Vector3(-1, 1, 1);
        Check(check.CheckHit(PhyCheckParam.PhysicsType.Rectange) == behind, "mirrored checks the left");
    }

    [Fact]
    public void GameIdGateForwardsToBeforeOrAfterByTheSavedUnlockState()
    {
        var gate = new GameObject("Gate").AddComponent<TriggerByGameId>();
        gate.gameIds = new List<string> { "C1", "C2" };
        var before = new GameObject("B").AddComponent<BusyTrigger>();
        var after = new GameObject("A").AddComponent<BusyTrigger>();
        gate.beforeTrigger = before; gate.afterTrigger = after;
        // With only C1 of the two ids unlocked, the gate takes the before path. Once C2 is also
        // unlocked, it takes the after path.
        LoadSave(); Visitor.GameSaveData.UnlockGame("C1");
        gate.TurnOn();
        Check(before.IsBusy && !after.IsBusy, "locked -> before");
        gate.TurnOff();
        Check(!before.IsBusy, "off -> before off");
        Visitor.GameSaveData.UnlockGame("C2");
        gate.TurnOn();
        Check(after.IsBusy && !before.IsBusy, "unlocked -> after");
    }

    [Fact]
    public void SpineAnimationPlaysQueuesTheNextAndCallsBackOnComplete()
    {
        var go = Inactive("Sk");
        var sk = go.AddComponent<SkeletonAnimation>();
        sk.skeletonDataAsset = MakeAsset();
        go.SetActive(true);
        int done = 0; int doneFrame = -1;
        int f0 = Time.frameCount;
        // "open" lasts 0.5 s (30 frames). "idle" is queued behind it with no delay.
        bool played = SpineAnimControl.PlayAnimation(sk, "open", false, () => { done++; doneFrame = Time.frameCount; });
        var entity = SpineAnimControl.GetOrCreateAnimCtl(sk);
        entity.AddAnimation(0, "idle", true, 0);
        Check(played && entity.AnimationName == "open", "playing open");
        // Asking to play the animation that is already playing returns false.
        Check(!SpineAnimControl.PlayAnimation(sk, "open", false), "duplicate ignored");
        Engine.Run(29);
        Check(done == 0, "not complete before 0.5s");
        Engine.Run(2);
        // The completion callback runs once and then the queued "idle" takes over.
        Check(done == 1 && entity.AnimationName == "idle", $"complete once at {doneFrame - f0} frames, then idle: {entity.AnimationName}");
        SpineAnimControl.ChangeSkin(sk, "red");
        Check(entity.CurrentSkin == "red" && entity.HasSkin("red"), "skin");
        SpineAnimControl.SetDefaultMix(sk, 0.2f);
        Check(Math.Abs(SpineAnimControl.GetDefaultMix(sk) - 0.2f) < 1e-6, "mix");
        SpineAnimControl.ClearTracks(sk);
        Check(entity.AnimationName == null, "tracks cleared");
        SpineAnimControl.Remove(sk);
    }

    [Fact]
    public void SpineEventReachesItsUnityEventOnEveryLoopWhileEnabled()
    {
        var go = Inactive("Sk");
        var sk = go.AddComponent<SkeletonAnimation>();
        sk.skeletonDataAsset = MakeAsset();
        var h = go.AddComponent<SpineEventHandler>();
        int got = 0;
        var pair = new SpineEventHandler.EventPair { spineEvent = "step", unityHandler = new UnityEvent() };
        pair.unityHandler.AddListener(() => got++);
        h.events.Add(pair);
        go.SetActive(true);
        // "walk" loops every 1 s with "step" at 0.5 s, so the event comes at frames 30, 90, 150
        // and so on.
        SpineAnimControl.PlayAnimation(sk, "walk", true);
        Engine.Run(29);
        Check(got == 0, "no event yet");
        Engine.Run(2);
        Check(got == 1, "event at 0.5s -> UnityEvent " + got);
        Engine.Run(60);
        Check(got == 2, "again next loop " + got);
        go.SetActive(false);
        // The event that falls in these 60 disabled frames is not delivered.
        Engine.Run(60);
        go.SetActive(true);
        Engine.Run(60);
        // The total is 3, not 4: re-enabling subscribes once, so one loop gives one event.
        Check(got == 3, "re-enable resubscribes once, disabled object gets nothing " + got);

        // A handler deactivated right after it is made, before its first Start, routes events once active again.
        go.SetActive(false);
        var late = Inactive("Sk2");
        var lateSk = late.AddComponent<SkeletonAnimation>();
        lateSk.skeletonDataAsset = MakeAsset();
        // The same pair is shared with the first handler, so its count carries on from 3.
        late.AddComponent<SpineEventHandler>().events.Add(pair);
        late.SetActive(true);
        late.SetActive(false);
        late.SetActive(true);
        SpineAnimControl.PlayAnimation(lateSk, "walk", true);
        // 31 frames reach the 0.5 s event of the first loop.
        Engine.Run(31);
        Check(got == 4, "enabled again before Start " + got);
    }

    /// <summary>
    /// "open" 0.5 s, "idle" 1 s, and "walk" 1 s with a "step" event at 0.5 s.
    /// </summary>
    static SkeletonDataAsset MakeAsset()
    {
        var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        asset.skins.Add("red");
        asset.animations.Add(new SkeletonDataAsset.AnimationInfo { name = "open", duration = 0.5f });
        asset.animations.Add(new SkeletonDataAsset.AnimationInfo { name = "idle", duration = 1f });
        var walk = new SkeletonDataAsset.AnimationInfo { name = "walk", duration = 1f };
        walk.events.Add(new SkeletonDataAsset.EventKey { name = "step", time = 0.5f });
        asset.animations.Add(walk);
        return asset;
    }
}
}
