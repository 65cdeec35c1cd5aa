using PrineBex.AntiAddiction;
using UnityEngine.UI;

/// <summary>
/// 适龄提示窗口
/// </summary>
public class AgeTipWindow : AntiWindow
{
    public const string WINDOW_NAME = "AgeTipWindow";

    public Text ageText;
    public Button closeBtn;

    public static void Open()
    {
        AntiGUIControl.OpenWindow(WINDOW_NAME);
    }

    protected override void OnAwake()
    {
        // Registered once in OnAwake, so repeated opens do not stack listeners.
        closeBtn.onClick.AddListener(CloseScreen);
    }

    protected override void OnShowIng(params object[] args)
    {
        // Any other AgeTipType value leaves ageText showing whatever it last held.
        switch (AntiSetting.Instance.aboveAge)
        {
            case AgeTipType.Eight:
                ageText.text = "8+";
                break;
            case AgeTipType.Twelve:
                ageText.text = "12+";
                break;
            case AgeTipType.Sixteen:
                ageText.text = "16+";
                break;
        }
    }
}
