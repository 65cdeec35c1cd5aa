using System;

/// <summary>
/// 动作片段：由主角播放，播放期间主角不受玩家控制，子类完成后调用FinishAction
/// </summary>
public class ActionClip : BaseObject
{
    private Action _finishHandle;

    /// <summary>
    /// 正在播放此片段的角色
    /// </summary>
    public Hero CurrentRole { get; private set; }

    public void PlayAction(Hero role, Action finishHandle)
    {
        CurrentRole = role;
        _finishHandle = finishHandle;
        OnPlayActionHandle();
    }

    /// <summary>
    /// The finish hook still sees CurrentRole; the role is released after it.
    /// </summary>
    public void FinishAction()
    {
        OnFinishActionHandle();
        CurrentRole = null;
        Action handle = _finishHandle;
        _finishHandle = null;
        handle?.Invoke();
    }

    protected virtual void OnPlayActionHandle()
    {
    }

    protected virtual void OnFinishActionHandle()
    {
    }
}
