// Stand-in for Odin Inspector's attributes and value dropdowns: the attributes do nothing, the dropdown lists are plain lists.
using System;
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    public enum TitleAlignments { Centered }

    public enum ButtonSizes { Gigantic }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ShowInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class ShowIfAttribute : Attribute
    {
        /// <summary>
        /// The condition is dropped here, while Odin keeps it to decide when to show the member.
        /// </summary>
        public ShowIfAttribute(string condition) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class TitleGroupAttribute : Attribute
    {
        public TitleAlignments Alignment;
        public TitleGroupAttribute(string title) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name, ButtonSizes size) { }
    }

    public struct ValueDropdownItem<T>
    {
        public string Text;
        public T Value;
        public ValueDropdownItem(string text, T value) { Text = text; Value = value; }
    }

    public class ValueDropdownList<T> : List<ValueDropdownItem<T>>
    {
        public void Add(string text, T value) => Add(new ValueDropdownItem<T>(text, value));
    }
}
