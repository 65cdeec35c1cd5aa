/*
 * Switches a TextMeshPro label between a normal and a disabled colour so repeated buttons show
 * which one is inactive. Two context-menu entries call the same update so the look can be
 * previewed in the editor.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace PrineBex
{
    /// <summary>
    /// 游戏中的重复按钮，做同一种的操作显示效果的区分
    /// </summary>
    public class AntiButtonLabel : MonoBehaviour
    {
        public TextMeshProUGUI text;
        public Color normalColor = Color.white;              // 启用状态的文字颜色
        public Color disableColor = Color.white;          // 禁用状态的文字颜色

        [ContextMenu("Normal")]
        private void Normal()
        {
            UpdateLabelState(false);
        }

        [ContextMenu("Disable")]
        private void Disable()
        {
            UpdateLabelState(true);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="disable"></param>
        public void UpdateLabelState(bool disable)
        {
            // Both colours default to white, so nothing visibly changes until they are set.
            if (disable)
            {
                text.color = disableColor;
            }
            else
            {
                text.color = normalColor; 
            }
        }
    }
}
