using System.Collections;

/// <summary>
/// 小游戏基类：打开（激活）时进入小游戏聚焦并显示，关闭（失活）时退出聚焦；
/// 解锁状态按 gameId 记在 GameSaveData 中，解锁时发出 Event_UnlockGame
/// </summary>
public class BaseMiniGame : BaseGameObject
{
    public string gameId;

    /// <summary>
    /// 小游戏聚焦时不能暂停（GameStateController.CanPause）
    /// </summary>
    public override FocusManager.FocusType FocusType => FocusManager.FocusType.miniGame;

    /// <summary>
    /// 是否已解锁
    /// </summary>
    public bool IsUnlock => Visitor.GameSaveData.GameIsUnLock(gameId);

    protected override void OnEnable()
    {
        base.OnEnable();
        EnterFocus();
        // 等本帧其他组件的 OnEnable 都执行完（子类在 base.OnEnable 之后才挂上的监听）再显示
        StartCoroutine(ShowingCoroutine());
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        OnClosingHandle();
        ExitFocus();
    }

    private IEnumerator ShowingCoroutine()
    {
        yield return null;
        OnShowingHandle();
    }

    /// <summary>
    /// 重玩
    /// </summary>
    public void Replay()
    {
        OnReplayHandle();
    }

    /// <summary>
    /// 解锁本小游戏
    /// </summary>
    public void UnLock()
    {
        UnLock(gameId);
    }

    /// <summary>
    /// 解锁指定的游戏Id
    /// </summary>
    public void UnLock(string unlockGameId)
    {
        Visitor.GameSaveData.UnlockGame(unlockGameId);
        OnUnlockHandle();
    }

    #region protected（子类拓展）

    /// <summary>
    /// 小游戏打开时执行
    /// </summary>
    protected virtual void OnShowingHandle()
    {
    }

    /// <summary>
    /// Replay 时执行
    /// </summary>
    protected virtual void OnReplayHandle()
    {
    }

    /// <summary>
    /// 解锁后执行
    /// </summary>
    protected virtual void OnUnlockHandle()
    {
    }

    /// <summary>
    /// 小游戏关闭时执行
    /// </summary>
    protected virtual void OnClosingHandle()
    {
    }

    #endregion
}
