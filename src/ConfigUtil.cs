/*
 * Converts between config cell text and typed values. Scalars are read with fixed fallbacks (0,
 * false, a default enum) instead of exceptions. Structured cells use three separators: ';' between
 * items of a list, '#' between fields of one item and '$' for sub-values. SplitEx keeps text
 * inside outer braces or double quotes from being split, which lets one item hold a nested list.
 * The ...ToText methods build text in the same layout, wrapping nested lists in braces, and the
 * remaining methods build dropdown entries for editor fields from enums or from a config's editor
 * items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

public class ConfigUtil
{
    public enum ParserType
    {
        normal,
        subValue,
        normalSub
    }

    public static T ToIntEnum<T>(string value) where T : struct
    {
        // Unparsable text becomes 0, and Enum.ToObject accepts values with no named member, so
        // "99" gives (T)99 rather than an error.
        int enumValue = ToInt(value);
        return (T) Enum.ToObject(typeof(T), enumValue);
    }

    public static T ToStringEnum<T>(string value) where T : struct
    {
        T result;
        // Matching is by member name and is case-sensitive; numeric text such as "2" is also
        // accepted. A failed parse returns default(T), the value 0.
        if (!Enum.TryParse(value, out result))
        {
            result = default(T);
        }

        return result;
    }

    public static int ToInt(string value)
    {
        var num = 0;
        // TryParse sets num to 0 on failure, so "", null and "1.5" all give 0.
        int.TryParse(value, out num);
        return num;
    }

    /// <summary>
    /// 增加一个默认值，防止在逻辑层写大量的 float.Tryparse 判断
    /// </summary>
    public static float ToFloat(string value, float defaultValue = 0)
    {
        float resultValue;
        // The invariant culture reads "1.5" the same regardless of the system locale, and
        // NumberStyles.Any also allows surrounding spaces and a sign.
        if (!float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out resultValue))
        {
            return defaultValue;
        }

        return resultValue;
    }

    public static bool ToBool(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        // Only "0" and "false" in any letter case count as false here, so "no" or " 0" are true.
        return !(value.Equals("0") || value.ToLower().Equals("false"));
    }

    public static List<T> ParserToKeyDatas<T>(string text) where T : BaseKeyData
    {
        return ParserToKeyDatas<T>(text, ParserType.normal);
    }


    public static List<T> ParserToKeyDatas<T>(string text, ParserType parserType) where T : BaseKeyData
    {
        var keyDatas = new List<T>();
        // Items are split on ';' with empty items dropped, and each item's text then goes to
        // BaseKeyData.Init along with the parser type.
        var valueList = Parser2Array(text);
        foreach (var fullText in valueList)
        {
            if (string.IsNullOrEmpty(fullText))
            {
                continue;
            }

            var keyData = ParserToKeyData<T>(fullText, parserType);
            keyDatas.Add(keyData);
        }

        return keyDatas;
    }

    /// <summary>
    /// 通过特定类型将解析的字段转换成对象列表
    /// 泛型类必须是BaseKeyData的子类
    /// </summary>
    public static List<T> ParserToKeyDatas<T>(string text, ParserType parserType, Type type) where T : BaseKeyData
    {
        var keyDatas = new List<T>();
        var valueList = Parser2Array(text);
        foreach (var fullText in valueList)
        {
            if (string.IsNullOrEmpty(fullText))
            {
                continue;
            }

            // type supplies the concrete class to create, so one list can hold subclasses of T;
            // the cast throws if type does not derive from T.
            var keyData = ParserToKeyData<T>(fullText, parserType, type);
            keyDatas.Add(keyData);
        }

        return keyDatas;
    }

    /// <summary>
    /// 将值列表转换成对象
    /// </summary>
    public static T ParserToKeyData<T>(string[] valueList) where T : BaseKeyData
    {
        // The values are first joined with '#', with any that contain ';' wrapped in braces, and
        // then parsed as one item.
        return ParserToKeyData<T>(ValueListToText(valueList), ParserType.normal);
    }

    /// <summary>
    /// 将一个字段转换成对象
    /// </summary>
    public static T ParserToKeyData<T>(string text) where T : BaseKeyData
    {
        return ParserToKeyData<T>(text, ParserType.normal);
    }

    public static T ParserToKeyData<T>(string text, ParserType parserType) where T : BaseKeyData
    {
        // Activator.CreateInstance<T> needs a public parameterless constructor on T; the text is
        // given to Init afterwards.
        var keyData = Activator.CreateInstance<T>();
        keyData.Init(text, parserType);
        return keyData;
    }

    public static void InitKeyData<T>(T result, string text) where T : BaseKeyData
    {
        result.Init(text, ParserType.normal);
    }

    /// <summary>
    /// 转换成特定类型对象
    /// 注意泛型类型必须继承自BaseKeyData
    /// </summary>
    public static T ParserToKeyData<T>(string text, ParserType parserType, Type type) where T : BaseKeyData
    {
        var keyData = (T) Activator.CreateInstance(type);
        keyData.Init(text, parserType);
        return keyData;
    }

    public static string[] Parser2Array(string text)
    {
        return Parser2ArrayV2(text);
    }

    public static string[] Parser2ArrayV2(string text)
    {
        // Empty items are dropped here, so "a;;b" gives [a, b], while the '#'-separated fields in
        // ParserValueListV2 keep their empties.
        return SplitEx(text, ';', StringSplitOptions.RemoveEmptyEntries);
    }

    public static string Array2Text(string[] arr)
    {
        // Entries are joined as they are, with no braces added.
        return string.Join(";", arr);
    }

    public static Vector3 Parser2Vector3(string text)
    {
        var result = Vector3.zero;
        var valueList = ParserValueList(text);
        // One field leaves the vector at zero. Two fields set x and y, three set z too. Unparsable
        // numbers become 0. Like ToFloat, this reads the text with the invariant culture.
        if (valueList.Length > 1)
        {
            float value1 = 0;
            float value2 = 0;
            float.TryParse(valueList[0], NumberStyles.Any, CultureInfo.InvariantCulture, out value1);
            float.TryParse(valueList[1], NumberStyles.Any, CultureInfo.InvariantCulture, out value2);
            result.x = value1;
            result.y = value2;
        }

        if (valueList.Length > 2)
        {
            float value3 = 0;
            float.TryParse(valueList[2], NumberStyles.Any, CultureInfo.InvariantCulture, out value3);
            result.z = value3;
        }

        return result;
    }

    public static List<string> Parser2List(string text)
    {
        var result = new List<string>();
        var valueList = Parser2Array(text);
        foreach (var value in valueList)
        {
            if (string.IsNullOrEmpty(value))
            {
                continue;
            }

            result.Add(value);
        }

        return result;
    }

    public static List<int> Parser2IntList(string text)
    {
        var result = new List<int>();
        var valueList = Parser2Array(text);
        foreach (var value in valueList)
        {
            var num = 0;
            // Items that are not integers become 0 and stay in the list, so "1;x;3" gives [1, 0,
            // 3]; only empty items are dropped, by Parser2Array.
            int.TryParse(value, out num);
            result.Add(num);
        }

        return result;
    }


    public static string[] ParserValueList(string text, ParserType parserType)
    {
        switch (parserType)
        {
            case ParserType.normal:
                return ParserValueList(text);
            case ParserType.subValue:
                return ParserSubValueList(text);
        }

        return null;
    }

    public static string ValueListToText(string[] valueList, ParserType parserType, bool nesting = true)
    {
        switch (parserType)
        {
            case ParserType.normal:
                return ValueListToText(valueList, nesting);
            case ParserType.subValue:
                return SubValueListToText(valueList);
        }

        return null;
    }

    public static string[] ParserValueList(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new string[] { };
        }

        return ParserValueListV2(text);
    }

    public static string[] ParserValueListV2(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new string[] { };
        }

        // Empty fields are kept so positions stay fixed: "1##3" gives [1, "", 3].
        return SplitEx(text, '#', StringSplitOptions.None);
    }

    /// <summary>
    /// 特殊分割函数，主要适用于csv特殊分割
    /// </summary>
    static string[] SplitEx(string text, char separator, StringSplitOptions splitOptions)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new string[] { };
        }

        //常规扩展字典{} 以外的 {}值都将转移处理
        // 如 .......{......}........
        // 将改变为 .......key0........
        Dictionary<string, string> reSub = new Dictionary<string, string>();
        // Only braces at depth one get markers. escNumber counts open braces, so in {a{b}c} the
        // inner pair is left alone and the whole group is protected as one unit.
        Regex braceRegex = new Regex(@"((\{)|(\}))");
        int escNumber = 0;
        int indexCount = 0;
        string replaceText = braceRegex.Replace(text, (match) =>
        {
            if (match.Value == "{")
            {
                escNumber++;
            }

            string result = match.Value;
            if (escNumber == 1)
            {
                if (match.Value == "{")
                {
                    // indexCount / 2 gives the group number, since each group adds one opening and
                    // one closing marker; the first group gets -Brace-0- on both sides.
                    result = string.Format("-Brace-{0}-{1}", indexCount / 2, match.Value);
                }
                else
                {
                    result = string.Format("{0}-Brace-{1}-", match.Value, indexCount / 2);
                }

                indexCount++;
            }

            if (match.Value == "}")
            {
                escNumber--;
            }

            return result;
        });
        // Worked example with ';': "1#a;{2#b;c}" becomes "1#a;-Brace-0-{2#b;c}-Brace-0-", and the
        // group is then swapped for Key0 so its ';' is hidden. The split gives [1#a,
        // -Brace-0-Key0-Brace-0-], and restoring yields [1#a, {2#b;c}] with the braces kept.
        for (int i = 0; i < indexCount / 2; i++)
        {
            string key = string.Format("Key{0}", i);
            // The match is greedy, so it ends at the last "-Brace-0-" marker. The closing dash keeps
            // "-Brace-1-" from matching the start of "-Brace-10-", so each index appears exactly twice.
            string mainRegexExpress = string.Format(@"(?<=-Brace-{0}-).*(?=-Brace-{1}-)", i, i);
            Match reMatch = Regex.Match(replaceText, mainRegexExpress);
            replaceText = Regex.Replace(replaceText, mainRegexExpress, key);
            // The key includes the markers, so restoring also erases them; the stored value is the
            // brace group with any leftover markers for this index removed.
            reSub.Add(string.Format("-Brace-{0}-{1}-Brace-{2}-", i, key, i),
                reMatch.Value.Replace(string.Format("-Brace-{0}-", i), ""));
        }

        string notDoubleQuotationRegex = @"-NotDoubleQuotationRegex-";
        // Each quoted block, from one double quote to the next, gets a numbered placeholder key.
        string mainRegex = @""".*?""";
        int quoteCount = 0;
        replaceText = Regex.Replace(replaceText, mainRegex, (match) =>
        {
            // The counter gives each quoted block its own key, so each one restores to its own
            // text.
            string quoteKey = string.Format("{0}{1}-", notDoubleQuotationRegex, quoteCount++);
            reSub.Add(quoteKey, match.Value);
            return quoteKey;
        });

        // The split runs on text in which protected separators are hidden inside keys, so only
        // top-level separators cut.
        string[] retArray = replaceText.Split(new[] {separator}, splitOptions);
        for (int i = 0; i < retArray.Length; i++)
        {
            // Quotes are put back before braces, as a quoted block may hold a brace key.
            foreach (KeyValuePair<string, string> reKeyValue in reSub.Reverse())
            {
                // Keys hold only letters, digits and hyphens, so they match literally as patterns.
                // The evaluator returns the value as it is, so a '$' inside the value is not read
                // as a substitution.
                retArray[i] = Regex.Replace(retArray[i], reKeyValue.Key, (match) => { return reKeyValue.Value; });
            }
        }

        return retArray;
    }

    public static string ValueListToText(string[] valueList, bool nesting = true)
    {
        if (valueList == null)
        {
            return "";
        }

        for (var i = 0; i < valueList.Length; i++)
        {
            var value = valueList[i];
            // An entry is braced only if it splits on ';' at top level, so one already written as
            // {a;b} is left alone; for example, [1, a;b] becomes 1#{a;b}. The input array is
            // changed in place.
            if (SplitEx(value, ';', StringSplitOptions.None).Length > 1)
            {
                value = "{" + value + "}";
            }

            valueList[i] = value;
        }

        return string.Join("#", valueList);
    }

    public static string[] ParserSubValueList(string text)
    {
        // A plain split on '$', with no brace or quote protection and with empty entries kept.
        return text.Split('$');
    }

    public static string SubValueListToText(string[] valueList)
    {
        return string.Join("$", valueList);
    }

    public static string KeyDataToText(BaseKeyData keyData, bool nesting = true)
    {
        return KeyDataToText(keyData, ParserType.normal, nesting);
    }

    public static string KeyDataToText(BaseKeyData keyData, ParserType parserType, bool nesting = true)
    {
        // Serialisation is left to the key data object itself.
        return keyData.GetTableStringData(parserType, nesting);
    }

    public static string KeyDatasToText(System.Collections.IList list)
    {
        return KeyDatasToText(list, ParserType.normal, false);
    }

    public static string KeyDatasChildToText(System.Collections.IList list)
    {
        return KeyDatasToText(list, ParserType.normal, true);
    }

    public static string KeyDatasToText(System.Collections.IList list, ParserType parserType, bool isChild = false)
    {
        // normal joins with ';' and subValue with '$'; any other parser type falls back to a
        // space.
        var split = ' ';
        switch (parserType)
        {
            case ParserType.normal:
                split = ';';
                break;
            case ParserType.subValue:
                split = '$';
                break;
        }

        var keyDataItems = new string[list.Count];
        for (var i = 0; i < keyDataItems.Length; i++)
        {
            var keyData = list[i] as BaseKeyData;
            if (keyData != null)
            {
                // Each key data item is written in normal form with nesting on, whatever
                // parserType is; other values use ToString.
                keyDataItems[i] = keyData.GetTableStringData(ParserType.normal, true);
            }
            else
            {
                keyDataItems[i] = list[i].ToString();
            }
        }

        var result = string.Join(split.ToString(), keyDataItems);
        // Bracing the whole list lets it sit as one item inside an outer ';' list: [1, 2] gives
        // {1;2}.
        if (isChild)
        {
            result = "{" + result + "}";
        }


        return result;
    }

    public static System.Collections.IEnumerable GetConfigDropdownItems(IConfig csvConfig)
    {
        var items = new ValueDropdownList<string>();
        // "None" with an empty value is listed first so a field can be cleared; a null config
        // yields only that entry.
        items.Add(new ValueDropdownItem<string>("None", ""));
        if (csvConfig == null)
        {
            return items;
        }

        foreach (var editorItem in csvConfig.EditorItems)
        {
            // The value comes from the item's GetIdValue for this config, and the label from its
            // displayName.
            var value = editorItem.GetIdValue(csvConfig);
            items.Add(new ValueDropdownItem<string>()
            {
                Text = editorItem.displayName,
                Value = value
            });
        }

        return items;
    }


    public static List<PopUpDataCollection> GetConfigDropdownList(IConfig csvConfig)
    {
        var list = new List<PopUpDataCollection>();
        // Unlike GetConfigDropdownItems, no None entry is added.
        foreach (var editorItem in csvConfig.EditorItems)
        {
            PopUpDataCollection popUpItem = default(PopUpDataCollection);
            popUpItem.guiLabel = editorItem.displayName;
            popUpItem.stringValue = editorItem.GetIdValue(csvConfig);
            list.Add(popUpItem);
        }

        return list;
    }

    public static List<PopUpDataCollection> GetStringEnumDropdownList(Type enumType)
    {
        // Label and value are both the member name, which ToStringEnum reads back.
        var enums = Enum.GetNames(enumType);
        var list = new List<PopUpDataCollection>();
        foreach (var e in enums)
        {
            PopUpDataCollection popUpItem = default(PopUpDataCollection);
            popUpItem.guiLabel = e;
            popUpItem.stringValue = e;
            list.Add(popUpItem);
        }

        return list;
    }

    public static System.Collections.IEnumerable GetStringEnumDropdownItems(Type enumType)
    {
        var items = new ValueDropdownList<string>();
        items.Add(new ValueDropdownItem<string>("None", ""));
        if (enumType == null)
        {
            return items;
        }

        var enums = Enum.GetNames(enumType);
        foreach (var e in enums)
        {
            items.Add(new ValueDropdownItem<string>()
            {
                Text = e,
                Value = e
            });
        }

        return items;
    }

    public static List<PopUpDataCollection> GetIntEnumDropdownList(Type enumType)
    {
        var enums = Enum.GetNames(enumType);
        var list = new List<PopUpDataCollection>();
        foreach (var e in enums)
        {
            PopUpDataCollection popUpItem = default(PopUpDataCollection);
            // The label shows the number, then the name, as in 3(Fire), and the stored value is
            // the number as text, which ToIntEnum reads back.
            var value = (int) Enum.Parse(enumType, e);
            popUpItem.guiLabel = string.Format("{0}({1})", value, e);
            popUpItem.stringValue = value.ToString();
            list.Add(popUpItem);
        }

        return list;
    }

    public static System.Collections.IEnumerable GetIntEnumDropdownItems(Type enumType)
    {
        var items = new ValueDropdownList<string>();
        items.Add(new ValueDropdownItem<string>("None", ""));
        if (enumType == null)
        {
            return items;
        }

        var enums = Enum.GetNames(enumType);
        foreach (var e in enums)
        {
            var value = (int) Enum.Parse(enumType, e);
            items.Add(new ValueDropdownItem<string>()
            {
                Text = string.Format("{0}({1})", value, e),
                Value = value.ToString()
            });
        }

        return items;
    }


    public static ValueDropdownList<string> LevelDropDownItems
    {
        get
        {
            // A new list holding one blank entry is built on each read.
            var items = new ValueDropdownList<string>();
            items.Add(new ValueDropdownItem<string>("", ""));
            return items;
        }
    }

    public static ValueDropdownList<string> TextDropDownItems
    {
        get { return (ValueDropdownList<string>) LocalizationCfg.TextDropDownItems; }
    }
}
