/*
 * Applies the fonts configured in AntiSetting to this object's text components, on Start or from
 * the Inspector context menu. A legacy Text and a TextMeshProUGUI are handled independently, so an
 * object with both gets both updated.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class AntiText : MonoBehaviour
{
    private void Start()
    {
        UpdateFont();
    }

    [ContextMenu("UpdateFont")]
    private void UpdateFont()
    {
        Text text = GetComponent<Text>();
        // If the component is missing or no font is configured, the current font is kept.
        if (text != null && AntiSetting.Instance.textFont != null)
        {
            var changeFont = AntiSetting.Instance.textFont;

            if (text.font != changeFont)
            {
                text.font = changeFont;
            }
        }

        TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI>();
        if (textMeshProUGUI != null && AntiSetting.Instance.fontAssetUI != null)
        {
            var changeFont = AntiSetting.Instance.fontAssetUI;
            if (textMeshProUGUI.font != changeFont)
            {
                textMeshProUGUI.font = changeFont;
                // This rebuilds the text with the new asset right away instead of waiting for the
                // next refresh.
                textMeshProUGUI.UpdateFontAsset();
            }
        }
    }
}
