/*
 * Binds the first Button on this object or its children so a click opens a message box with the
 * configured contact text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 联系方式按钮
/// </summary>
public class ContactInformationBtn : MonoBehaviour
{
    private Button button;
    private void Awake()
    {
        // GetComponentInChildren also checks this object itself. It returns null if no Button is
        // found, and then AddListener fails.
        button = this.gameObject.GetComponentInChildren<Button>();

        button.onClick.AddListener(OnClick);
    }
    private void OnClick()
    {
        AntiMessageBoxWindow.Open("联系方式", AntiSetting.Instance.isContactInformation);
    }
}
