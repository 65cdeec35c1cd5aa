using UnityEngine.UI;

/// <summary>
/// 登录完成后显示的 Logo 界面，点击开始进入菜单
/// </summary>
public class LogoView : EgoView
{
    public static LogoView Instance
    {
        get { return Visitor.Logic.Singleton<LogoView>("UI/LogoView"); }
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        // Needs a Button found by the name StartBtn; its click switches to the menu view.
        GetComponent<Button>("StartBtn").onClick.AddListener(OnStartBtn);
    }

    private void OnStartBtn()
    {
        Visitor.View.ChangeView(ExampleUIMenuView.Instance);
    }
}
