/*
 * Turns a rich tag into a TextMeshPro-style tag named by replaceTag. The start and end strings
 * come from the base helpers CombineStartTag and CombineEndTag. RichNameSelectionList offers the
 * tag names that replaceTag can take.
 */
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;

namespace RichTag
{
    public class TMPReplaceData : BaseRichReplaceData
    {
        /// <summary>
        /// This defaults to "", so until a name is chosen both helpers receive an empty tag name.
        /// </summary>
        public string replaceTag = "";
        public IEnumerable RichNameSelectionList
        {
            get
            {
                // The dictionary is rebuilt on every read. Add throws ArgumentException on a
                // repeated key, so each tag name may be listed only once.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("b", "加粗");
                dic.Add("i", "倾斜");
                dic.Add("s", "删除线");
                dic.Add("u", "下划线");
                dic.Add("br", "换行");
                dic.Add("nobr", "软分隔");
                dic.Add("size", "大小");
                dic.Add("color", "颜色");
                dic.Add("style", "样式");
                dic.Add("width", "宽度");
                dic.Add("align", "对齐");
                dic.Add("alpha", "透明度");
                dic.Add("cspace", "字符间距");
                dic.Add("font", "字体");
                dic.Add("indent", "缩进");
                dic.Add("line-height", "行高");
                dic.Add("line-indent", "行缩进");
                dic.Add("link", "文字链接");
                dic.Add("lowercase", "小写");
                dic.Add("uppercase", "大写");
                dic.Add("smallcaps", "大写(特殊)");
                dic.Add("margin", "边距");
                dic.Add("mark", "标记");
                dic.Add("mspace", "文字间距");
                dic.Add("noparse", "禁用标签");
                dic.Add("page", "页面");
                dic.Add("pos", "坐标");
                dic.Add("space", "空间");
                dic.Add("sprite", "精灵");
                dic.Add("sup", "上标");
                dic.Add("sub", "下标");
                dic.Add("voffset", "垂直偏移");
                dic.Add("gradient", "渐变");
                // Each dictionary pair becomes a dropdown item.
                ValueDropdownList<string> list = new ValueDropdownList<string>();
                foreach (var keyValue in dic)
                {
                    // The label shows the key followed by its description in brackets, while the
                    // stored value is the bare key, for example "b". That key is what lands in
                    // replaceTag.
                    list.Add(new ValueDropdownItem<string>(string.Format("{0}({1})", keyValue.Key, keyValue.Value), keyValue.Key));
                }
                return list;
            }
        }

        public override string OnStartRichText(string tagParam)
        {
            // Passes tagParam through to the helper together with the chosen name.
            return CombineStartTag(replaceTag, tagParam);
        }

        public override string OnEndRichText()
        {
            // The end tag takes only the name, since closing tags carry no parameter.
            return CombineEndTag(replaceTag);
        }
    }
}
