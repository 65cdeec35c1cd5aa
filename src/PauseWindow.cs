/// <summary>
/// 暂停窗口：打开时暂停游戏，关闭后恢复，并让返回菜单按钮飞回
/// </summary>
public class PauseWindow : EgoUIWindow
{
    public static EgoWindow Instance => Visitor.Logic.Singleton<EgoWindow>("UI/PauseWindow", false, null);

    protected override void OnShowing(IUIParam param = null)
    {
        base.OnShowing(param);
        Visitor.GameCenter.PauseGame();
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        // Pairs with the pause in OnShowing; the fly-in event is sent after the game resumes.
        Visitor.GameCenter.ResumeGame();
        Visitor.GameEvent.DispatchEvent("Event_BackMenuButteFlyIn");
    }
}
