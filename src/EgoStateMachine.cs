/*
 * Holds an indexed array of BaseEgoState components, keeps one of them current and forwards
 * Unity's Update and FixedUpdate to it. A switch exits the old state and enters the new one with a
 * StateProperty. If the old state has autoFinishState, the switch then raises OnStateFinished with
 * the old state's array index, and finally raises OnStateChanged. States are addressed by their
 * position in totalStates, so the order of that array is shared with triggers and listeners.
 */
using UnityEngine;
using Clover.Attributes;

/// <summary>
/// 状态机
/// </summary>
public class EgoStateMachine : BaseObject
{
    public delegate void StateChanged();
    public event StateChanged OnStateChanged;

    public delegate void StateFinished(int index);
    public event StateFinished OnStateFinished;

    [Header("StateMachine")]    
    public Transform stateParent;
    public BaseEgoState[] totalStates;

    public bool showLog = false;

    [Header("属性")]
    public int firstStateIndex;

    [ReadOnly]
    protected BaseEgoState currentState;
    [ReadOnly]
    protected BaseEgoState lastState;

    protected override void OnStart()
    {
        base.OnStart();

        // Skips automatic entry when a state was already set before start.
        if (CurrentState == null && firstStateIndex >= 0)
        {
            ChangeState(firstStateIndex);
        }
    }

    public void SetToFirstState()
    {
        // Outside play mode no state is entered.
        if (!Application.isPlaying)
        {
            return;
        }

        ChangeState(firstStateIndex);
    }

    void Update()
    {
        Excute();
    }

    void FixedUpdate()
    {
        FixedExcute();
    }

    void Excute()
    {
        if (!enabled)
        {
            return;
        }

        if (currentState != null)
        {
            currentState.Internal_Execute();
        }
    }

    void FixedExcute()
    {
        if (!enabled)
        {
            return;
        }

        if (currentState != null)
        {
            currentState.Internal_FixedExcute();
        }
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    /// <param name="index"></param>
    public void ChangeState(int index)
    {
        ChangeState(index, false);
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    /// <param name="index"></param>
    /// <param name="justUnlock"></param>
    public void ChangeState(int index, bool justUnlock)
    {
        // An index past the end yields null, which is logged as an error instead of switching.
        BaseEgoState state = GetState(index);
        if (state != null)
        {
            ChangeState(state, justUnlock);
        }
        else
        {
            Debug.LogError(gameObject.name + "找不到状态：" + index);
        }
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    /// <param name="state"></param>
    /// <param name="justUnlock"></param>
    public void ChangeState(BaseEgoState state, bool justUnlock)
    {
        // A disabled machine ignores all switches.
        if (!enabled)
        {
            return;
        }        
        
        if(currentState != null)
        {
            // Selecting the current state again does nothing, so its enter handler is not rerun.
            // ChangeStateTrigger calls Exit first to force re-entry.
            if (currentState.Equals(state))
            {
                return;
            }

            currentState.Internal_Exit();
        }

        lastState = currentState;
        currentState = state;

        // Passing null exits the current state and leaves no state current, without raising
        // OnStateChanged.
        if(currentState == null)
        {
            return;
        }

        BaseEgoState.StateProperty property = new BaseEgoState.StateProperty { justUnlock = justUnlock };

        if (showLog)
        {
            Debug.Log(gameObject.name + "改变状态：" + state.name, gameObject);
        }

        currentState.Internal_Enter(this, property);

        // The finish for the previous state is raised after the new state has entered. Switching
        // from 0 to 1 runs exit 0, enter 1, OnStateFinished(0), then OnStateChanged, so finish
        // listeners already see CurrentIndex as 1.
        if (lastState != null && lastState.autoFinishState)
        {
            FinishState(lastState);
        }

        //切换状态
        OnStateChanged?.Invoke();
    }

    public void FinishCurrentState()
    {
        if (CurrentState == null)
        {
            return;
        }

        FinishState(CurrentState);
    }    
    
    public void FinishState(BaseEgoState state)
    {
        // Requires a current state. The finished state is reported by its index in totalStates,
        // and states not in the array are ignored.
        if (CurrentState == null)
        {
            return;
        }

        int index = System.Array.IndexOf(totalStates, state);
        if (index == -1)
        {
            return;
        }

        OnStateFinished?.Invoke(index);
    }

    /// <summary>
    /// Unlike ChangeState, this leaves lastState untouched and raises no events.
    /// </summary>
    public void Exit()
    {
        if (currentState != null)
        {
            currentState.Internal_Exit();
            currentState = null;
        }
    }

    public BaseEgoState GetState(int index)
    {
        if (index > totalStates.Length - 1)
        {
            return null;
        }

        return totalStates[index];
    }

    // Get/Set --------------------------------------------------------

    public int CurrentIndex {
        get {
            if (currentState != null)
            {
                // Returns -1 if the current state is not an element of totalStates.
                return System.Array.IndexOf(totalStates, currentState);
            }
            else
            {
                return -1;
            }
        }
    }
    public int LastIndex {
        get {
            if (lastState != null)
            {
                return System.Array.IndexOf(totalStates, lastState);
            }
            else
            {
                return -1;
            }
        }
    }

    public BaseEgoState CurrentState { get { return currentState; } }

    public BaseEgoState LastState { get { return lastState; } }

    public bool EqualsCurrentState(BaseEgoState state)
    {
        if (currentState != null && currentState.Equals(state))
        {
            return true;
        }
        return false;
    }
}
