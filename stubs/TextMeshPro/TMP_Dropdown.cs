// Stand-in for TextMeshPro's dropdown: a list of options and a selected index that is clamped to them and reported when it changes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] Sprite m_Image;

            public OptionData(Sprite image) { m_Image = image; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options { get => m_Options; set => m_Options = value ?? new List<OptionData>(); }

        public DropdownEvent onValueChanged => m_OnValueChanged;

        // Clamped to the options (kept as is while there are none); onValueChanged is raised only on a change.
        public int value
        {
            get => m_Value;
            set
            {
                if (m_Options.Count == 0) return;
                int clamped = Mathf.Clamp(value, 0, m_Options.Count - 1);
                if (clamped == m_Value) return;
                m_Value = clamped;
                m_OnValueChanged.Invoke(clamped);
            }
        }
    }
}
