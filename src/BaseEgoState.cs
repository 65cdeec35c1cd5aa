/*
 * Base for states driven by an EgoStateMachine. The machine calls the internal Enter, Execute,
 * FixedExcute and Exit hooks, and each hook does nothing unless the component is Controllable.
 * Each hook then forwards to a virtual handler that subclasses override. On entry the state
 * records the owning machine and a StateProperty so handlers and child states can read them.
 * Composite states can pass their own lifecycle on to lists of child states through the DoStates
 * helpers, which hand down the same machine and property. FinishState asks the machine to report
 * this state's completion.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 基础状态
/// </summary>
public class BaseEgoState : BaseObject
{
    /// <summary>
    /// When true, the machine raises OnStateFinished for this state as soon as it switches away
    /// from it.
    /// </summary>
    [Tooltip("状态切换自动完成状态")]
    public bool autoFinishState = true;

    /// <summary>
    /// 是否进入
    /// </summary>
    private bool isEnter = false;
    /// <summary>
    /// 是否进入过
    /// </summary>
    private bool hasEntered = false;

    /// <summary>
    /// 当前状态机
    /// </summary>
    private EgoStateMachine stateMachine;

    /// <summary>
    /// Set on each successful entry and kept after exit, so EnterProperty still returns the last
    /// value used.
    /// </summary>
    private StateProperty enterProperty;
    public struct StateProperty
    {
        public bool justUnlock;
    }

    /// <summary>
    /// Has no effect before the first successful entry, because only Internal_Enter stores the
    /// machine reference.
    /// </summary>
    public void FinishState()
    {
        if (CurrentStateMachine != null)
        {
            CurrentStateMachine.FinishState(this);
        }
    }

    /// <summary>
    /// Ignored while already entered, so a repeated enter does not rerun OnEnterHandle. The machine
    /// and property are stored before the handler runs so overrides can read CurrentStateMachine
    /// and EnterProperty. hasEntered turns true only after the handler returns.
    /// </summary>
    internal void Internal_Enter(EgoStateMachine machine, StateProperty property)
    {
        if (!Controllable)
        {
            return;
        }

        if (isEnter)
        {
            return;
        }

        stateMachine = machine;
        enterProperty = property;
        isEnter = true;
        OnEnterHandle();
        hasEntered = true;
    }

    internal void Internal_Execute()
    {
        if (!Controllable)
        {
            return;
        }

        OnUpdateHandle();
    }

    internal void Internal_FixedExcute()
    {
        if (!Controllable)
        {
            return;
        }

        OnFixedUpdateHandle();
    }

    /// <summary>
    /// Only a state that is currently entered runs OnExitHandle, and isEnter is cleared before the
    /// handler runs. The Controllable check comes first, so a state disabled or deactivated while
    /// entered returns early here and keeps IsEnter true.
    /// </summary>
    internal void Internal_Exit()
    {
        if (!Controllable)
        {
            return;
        }

        if (!isEnter)
        {
            return;
        }

        isEnter = false;
        OnExitHandle();
    }

    /// <summary>
    /// Null entries are skipped. Each child receives this state's machine and enter property, so a
    /// child entered this way reports its finish through the same machine.
    /// </summary>
    protected void DoStatesEnter<T>(List<T> targets) where T : BaseEgoState
    {
        foreach (var t in targets)
        {
            if (t == null)
            {
                continue;
            }
            t.Internal_Enter(CurrentStateMachine, EnterProperty);
        }
    }

    protected void DoStatesExit<T>(List<T> targets) where T : BaseEgoState
    {
        foreach (var t in targets)
        {
            if (t == null)
            {
                continue;
            }
            t.Internal_Exit();
        }
    }

    protected void DoStatesUpdate<T>(List<T> targets) where T : BaseEgoState
    {
        foreach (var t in targets)
        {
            if (t == null)
            {
                continue;
            }
            t.Internal_Execute();
        }
    }

    protected void DoStatesFixedUpdate<T>(List<T> targets) where T : BaseEgoState
    {
        foreach (var t in targets)
        {
            if (t == null)
            {
                continue;
            }
            t.Internal_FixedExcute();
        }
    }

    protected virtual void OnEnterHandle()
    { }

    protected virtual void OnUpdateHandle()
    { }

    protected virtual void OnFixedUpdateHandle()
    { }

    protected virtual void OnExitHandle()
    { }

    // Get/Set --------------------------------------------------------------------------------------
    protected virtual bool Controllable {
        // Uses activeSelf, so only this GameObject's own active flag is checked, not the flags of
        // its parents.
        get {
            if (!enabled)
            {
                return false;
            }
            if (!gameObject.activeSelf)
            {
                return false;
            }

            return true;
        }
    }
    public bool IsEnter { get { return isEnter; } }
    public bool HasEntered { get { return hasEntered; } }

    public StateProperty EnterProperty { get { return enterProperty; } }

    protected EgoStateMachine CurrentStateMachine { get { return stateMachine; } }

    public virtual bool HasAction { get { return true; } }
}
