/*
 * Defines the IRichTagParam value types, whose ToString gives the text used as a tag's parameter.
 * Some of them also carry a private property that builds a ValueDropdownList of label/value
 * choices for that parameter. Plain and alignment values are returned as stored. Colors are either
 * a chosen name or a formatted color. Localized text is looked up when ToString runs.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;

namespace RichTag
{
    public struct StringData : IRichTagParam
    {
        public string value;
        /// <summary>
        /// Returns the stored string unchanged, so an unset struct yields null.
        /// </summary>
        public override string ToString()
        {
            return value;
        }
    }

    public struct AlignData : IRichTagParam
    {
        public string value;
        private IEnumerable SelectionList
        {
            // The list is rebuilt on every read. Each entry pairs a display label with the stored
            // value: left, center or right.
            get
            {
                ValueDropdownList<string> values = new ValueDropdownList<string>
                {
                    {"左(left)","left" },
                    {"居中(center)","center" },
                    {"右(right)","right" },
                };
                return values;
            }
        }

        public override string ToString()
        {
            return value;
        }
    }

    public struct ColorData : IRichTagParam
    {
        public enum ColorType
        {
            ColorName,
            ColorValue
        }

        /// <summary>
        /// Selects which of the next two fields ToString reads, and the other field is ignored.
        /// </summary>
        public ColorType colorType;
        public string colorSelection;
        public Color colorValue;

        private IEnumerable ColorSelectionList
        {
            // The list is rebuilt on every read. Each entry's second element, such as "red", is
            // the value stored in colorSelection.
            get
            {
                ValueDropdownList<string> values = new ValueDropdownList<string>
                {
                    {"浅绿色(aqua)","aqua" },
                    {"黑色(black)","black" },
                    {"蓝色(blue)","blue" },
                    {"棕色(brown)","brown" },
                    {"浅绿色(cyan)","cyan" },
                    {"深蓝色(darkblue)","darkblue" },
                    {"紫红色(fuchsia)","fuchsia" },
                    {"绿色(green)","green" },
                    {"灰色(grey)","grey" },
                    {"淡蓝色(lightblue)","lightblue" },
                    {"绿黄色(lime)","lime" },
                    {"紫红色(magenta)","magenta" },
                    {"褐红色(maroon)","maroon" },
                    {"深蓝色(navy)","navy" },
                    {"橄榄绿(olive)","olive" },
                    {"橘色(orange)","orange" },
                    {"紫色(purple)","purple" },
                    {"红色(red)","red" },
                    {"银色(silver)","silver" },
                    {"青色(teal)","teal" },
                    {"白色(white)","white" },
                    {"黄色(yellow)","yellow" },
                };
                return values;
            }
        }

        public override string ToString()
        {
            switch (colorType)
            {
                // A name choice returns colorSelection as stored, for example "red".
                case ColorType.ColorName:
                    return colorSelection;
                case ColorType.ColorValue:
                    // A value choice prefixes "#" to the result of colorValue.ToHex().
                    return "#" + colorValue.ToHex();
            }
            // This is reached only when colorType holds a number outside the two enum members, and
            // it yields an empty string.
            return "";
        }
    }

    public struct LocalizeParam : IRichTagParam
    {
        private IEnumerable SelectionList
        {
            get
            {
                return LocalizationCfg.TextDropDownItems;
            }
        }
        public string localizeId;
        public override string ToString()
        {
            // The text is fetched from LocalizationManager.Instance on every call rather than
            // cached in the struct.
            return LocalizationManager.Instance.GetLocalization(localizeId);
        }
    }
}
