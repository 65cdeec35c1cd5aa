/*
 * Shows select and hides unSelect when the toggle's state matches showIfOn, and does the reverse
 * otherwise. Either object may be left unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineBex
{
    /// <summary>
    /// 激活物体：采用切换物体显示的方式
    /// </summary>
    public class ToggleActive : BaseToggleExt
    {
        public bool showIfOn = true;
        public GameObject select;
        public GameObject unSelect;

        protected override void UpdateItem()
        {
            // For example, with showIfOn false and the toggle on, active is false, so unSelect is
            // shown.
            bool active = showIfOn ? toggle.isOn : !toggle.isOn;
            if (select != null)
            {
                select.SetActive(active);
            }

            if (unSelect != null)
            {
                unSelect.SetActive(!active);
            }
        }
    }
}
