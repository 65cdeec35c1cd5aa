/*
 * Serializable description of one generated member: the variable name, its component, and an
 * optional event handler name. The change callbacks fill in the variable and handler names from
 * the component's GameObject name only when those names are empty, so names typed by hand are
 * kept.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace PrineBex
{
    [Serializable]
    public class ClassNodeData
    {
        public string variableName;
        public Component component;
        public bool autoBinding;
        public string bindMethodName;

        /// <summary>
        /// Matches only the exact runtime type, so a subclass of Button or of another listed
        /// control reports false.
        /// </summary>
        public bool IsCanAutoBinding
        {
            get
            {
                if (component == null)
                {
                    return false;
                }
                List<Type> canAutoBindingList = new List<Type>() {
                    typeof(Button),
                    typeof(Toggle),
                    typeof(Dropdown),
                    typeof(InputField),
                    typeof(Slider)
                };
                return canAutoBindingList.Contains(component.GetType());
            }
        }

        public void OnComponentChanged()
        {
            // For example, a GameObject named "StartBtn" gives the variable name "startBtn".
            if (component != null && string.IsNullOrEmpty(variableName))
            {
                string cName = component.gameObject.name;
                cName = FirstLetterLower(cName);

                variableName = cName;
            }
        }

        public string FirstLetterLower(string value)
        {
            // Strings shorter than two characters are left as they are, so "A" stays "A".
            if (value.Length >= 2)
            {
                value = value.Substring(0, 1).ToLower() + value.Substring(1);
            }
            return value;
        }

        public void OnBindingStateChanged()
        {
            // variableName must be non-empty here, because Substring(0, 1) needs one character.
            // For example, "startBtn" gives "OnStartBtnHandle".
            if(string.IsNullOrEmpty(bindMethodName))
            {
                string bindName = variableName;
                bindName = bindName.Substring(0, 1).ToUpper() + bindName.Substring(1);
                // to CamelCase
                bindMethodName = "On" + bindName + "Handle";
            }
        }
    }
}
