/*
 * Base class for components that restyle something from a UI Toggle's state. Subclasses override
 * UpdateItem, which runs when the component is enabled, when the toggle's value changes, and after
 * SetData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineBex
{
    public class BaseToggleExt : MonoBehaviour
    {
        public Toggle toggle;

        private void Awake()
        {
            toggle.onValueChanged.AddListener(OnToggleChanged);
        }

        private void OnEnable()
        {
            UpdateItem();
        }

        private void OnToggleChanged(bool arg0)
        {
            UpdateItem();
        }

        /// <summary>
        /// With notify false the toggle's listeners are skipped, so ManualNotify still refreshes
        /// the visuals. With notify true and a changed value, UpdateItem runs twice: once from
        /// onValueChanged and once here.
        /// </summary>
        public void SetData(bool value, bool notify = true)
        {
            if (notify)
            {
                toggle.isOn = value;
            }
            else
            {
                toggle.SetIsOnWithoutNotify(value);
            }

            ManualNotify();
        }

        public void ManualNotify()
        {
            UpdateItem();
        }

        protected virtual void UpdateItem()
        {
        }

        public bool IsOn => toggle.isOn;
    }
}
