/*
 * When turned on, switches a target EgoStateMachine to a configured state index, optionally
 * forcing re-entry. It subscribes once to the machine's finish event so that onStateFinish fires
 * when that state completes. Turning off, or the first matching finish, unsubscribes it.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 改变状态Trigger
/// </summary>
public class ChangeStateTrigger : TriggerObject, IReNameAble
{
    public EgoStateMachine stateMachine;
    public int newIndex;
    /// <summary>
    /// 直接解锁状态行为
    /// </summary>
    public bool justUnlock = false;

    /// <summary>
    /// 强制改变该状态
    /// </summary>
    public bool forceEnter = false;

    public UnityEvent onStateFinish;

    /// <summary>
    /// Keeps the finish handler from being added twice when the trigger turns on repeatedly.
    /// </summary>
    private bool isRegister = false;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();

        if (stateMachine != null)
        {
            if(!isRegister)
            {
                isRegister = true;
                stateMachine.OnStateFinished += OnStateFinishHandle;
            }

            // ChangeState returns early when the target is already current, so exiting first makes
            // the same state enter again. Exit clears the current state without recording it as
            // the last state, so no auto finish is raised for it.
            if (forceEnter)
            {
                stateMachine.Exit();
            }

            stateMachine.ChangeState(newIndex, justUnlock);
        }
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();

        RemoveRegister();
    }

    /// <summary>
    /// Only finishes of newIndex count. The handler unsubscribes before invoking onStateFinish, so
    /// the event fires once per turn-on.
    /// </summary>
    private void OnStateFinishHandle(int index)
    {
        if (newIndex == index)
        {
            RemoveRegister();
            
            onStateFinish?.Invoke();
        }
    }

    private void RemoveRegister()
    {
        if (stateMachine != null)
        {
            isRegister = false;
            stateMachine.OnStateFinished -= OnStateFinishHandle;
        }
    }

    public void ReName()
    {
        if(stateMachine != null)
        {
            // A machine named Door with newIndex 2 gives "ChangeStateTrigger(Door->2)".
            gameObject.name = string.Format("ChangeStateTrigger({0}->{1})", stateMachine.name, newIndex);
        }
    }
}
