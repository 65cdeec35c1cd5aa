/*
 * Binds the first Button on this object or its children to open isGameUrl through
 * Application.OpenURL when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 其他游戏按钮
/// </summary>
public class GameUrlBtn : MonoBehaviour
{
    private Button button;
    private void Awake()
    {
        button = this.gameObject.GetComponentInChildren<Button>();

        button.onClick.AddListener(OnClick);
    }
    private void OnClick()
    {
        Application.OpenURL(AntiSetting.Instance.isGameUrl);
    }
}
