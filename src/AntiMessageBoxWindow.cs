using PrineBex.AntiAddiction;
using UnityEngine.UI;

/// <summary>
/// 防沉迷消息框：标题和内容，确认关闭
/// </summary>
public class AntiMessageBoxWindow : AntiWindow
{
    public const string WINDOW_NAME = "AntiMessageBoxWindow";

    public Text titleText;
    public Text messageText;
    public Button confirmBtn;

    public static void Open(string title, string message)
    {
        AntiGUIControl.OpenWindow(WINDOW_NAME, title, message);
    }

    protected override void OnAwake()
    {
        confirmBtn.onClick.AddListener(CloseScreen);
    }

    protected override void OnShowIng(params object[] args)
    {
        // Args come in the order Open passes them: title, then message. Fewer than two throws
        // IndexOutOfRangeException.
        titleText.text = (string) args[0];
        messageText.text = (string) args[1];
    }
}
