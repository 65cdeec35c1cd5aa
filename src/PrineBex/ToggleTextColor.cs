/*
 * Sets the text color to select while the toggle is on and to unSelect while it is off; nothing
 * happens if no text is assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PrineBex
{
    /// <summary>
    /// 文本颜色切换
    /// </summary>
    public class ToggleTextColor : BaseToggleExt
    {
        public TMP_Text text;
        public Color select;
        public Color unSelect;

        protected override void UpdateItem()
        {
            if (text != null)
            {
                text.color = toggle.isOn ? select : unSelect;
            }
        }
    }
}
