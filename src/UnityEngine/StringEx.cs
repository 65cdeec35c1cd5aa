/*
 * Extension methods on string that parse numbers, enums and Unix timestamps, cut text before or
 * after a marker character or substring, and split file paths. The path helpers use
 * MakePathPerfect, which turns backslashes into forward slashes so that a single '/' search covers
 * both separators. GetIntEnum builds on ToInt. Strings are immutable, so every method returns a
 * new value and the caller's string is unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// String类的功能拓展
/// </summary>
namespace UnityEngine
{
    /// <summary>
    /// 自定义拓展
    /// </summary>
    public static class StringEx
    {
        /// <summary>
        /// 把字符串变成整数
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>整数</returns>
        public static int ToInt(this string value)
        {
            // int.Parse uses the current culture. It throws FormatException on non-numeric text
            // and ArgumentNullException on null, and GetIntEnum passes those exceptions on.
            return int.Parse(value);
        }

        public static DateTime GetDateTimeByStamp(this string value)
        {
            DateTime time;
            // The text is read as whole seconds since the Unix epoch, and the result has UTC kind.
            // For example, "60" gives one minute past the epoch.
            if (Int64.TryParse(value, out long id))
            {
                time = DateTimeOffset.FromUnixTimeSeconds(id).UtcDateTime;
            }
            else
            {
                // Text that does not parse falls back to the current local time, so callers cannot
                // tell a bad stamp from "now".
                time = DateTime.Now;
            }
            return time;
        }

        /// <summary>
        /// 把字符串变成浮点数
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns></returns>
        public static float ToFloat(this string value)
        {
            // float.Parse follows the current culture's decimal separator and throws on text it
            // cannot parse.
            return float.Parse(value);
        }

        /// <summary>
        /// 获取前几个文字
        /// </summary>
        public static string SubstringByLength(this string value, int length, string addString = "...")
        {
            // The suffix is added on top of the kept characters. For example, "abcdef" with length
            // 3 gives "abc...". Null and empty strings are returned as they are.
            return string.IsNullOrEmpty(value) || value.Length <= length
                ? value
                : value.Substring(0, length) + addString;
        }

        /// <summary>
        /// 使用当前字符串(整数值)，转换为整数模板Enum的枚举值
        /// </summary>
        public static T GetIntEnum<T>(this string value)
        {
            // Enum.ToObject does not check that the number is a defined member, so "99" still
            // becomes a value of T.
            return (T)Enum.ToObject(typeof(T), ToInt(value));
        }

        /// <summary>
        /// 使用当前字符串(枚举值)，转换为枚举模板Enum的枚举值
        /// </summary>
        public static T GetStringEnum<T>(this string value)
        {
            // The match on member names is case-sensitive. Enum.Parse also accepts numeric text
            // and comma-separated names.
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// 当前字符串包含检测
        /// </summary>
        public static string ContainsString(this string value, params string[] datas)
        {
            // The search goes in the order of datas, not by position in value. The first entry
            // found wins, and "" means none was found.
            foreach (var item in datas)
            {
                if (value.Contains(item))
                {
                    return item;
                }
            }
            return "";
        }

        /// <summary>
        /// 当前字符串包含检测
        /// </summary>
        public static string ContainsString(this string value, params char[] datas)
        {
            foreach (var item in datas)
            {
                if (value.Contains(item.ToString()))
                {
                    return item.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// 当前字符串连续包含检测（如果是多个文字的话，需要文字排序一致）
        /// </summary>
        public static bool ContainsStringLength(this string value, string data)
        {
            // Each position whose character equals data's first character is a start. From there
            // the loop counts consecutive matching characters. For example, "hello" with "ll"
            // starts at 2, matches two characters and returns true.
            for (var index = 0; index < value.Length; index++)
            {
                if (value[index] == data[0])
                {
                    var index1 = index;
                    foreach (var itemData in data)
                    {
                        if (index1 >= value.Length || value[index1] != itemData)
                        {
                            break;
                        }
                        index1++;
                    }
                    if (index1 - index == data.Length)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 移除指定ch之后的文字（包括ch）
        /// </summary>
        public static string GetRemoveIndexOf(this string value, char ch)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Everything from the first ch onward is cut. For example, "a.b.c" with '.' gives "a".
            var index = value.IndexOf(ch);
            if (index == -1)
            {
                return value;
            }
            return value.Remove(index, value.Length - index);
        }

        /// <summary>
        /// 移除指定ch之后的文字（包括ch）
        /// </summary>
        public static string GetRemoveLastIndexOf(this string value, string ch)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Everything from the last occurrence onward is cut. For example, "a.b.c" with "."
            // gives "a.b".
            var index = value.LastIndexOf(ch);
            if (index == -1)
            {
                return value;
            }
            return value.Remove(index, value.Length - index);
        }

        /// <summary>
        /// 移除指定ch之后的文字（包括ch）
        /// </summary>
        public static string GetRemoveLastIndexOf(this string value, char ch)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // For example, "a.b.c" with '.' gives "a.b". When ch is absent, value is returned
            // unchanged.
            var index = value.LastIndexOf(ch);
            if (index == -1)
            {
                return value;
            }
            return value.Remove(index, value.Length - index);
        }

        /// <summary>
        /// 移除指定移除文字之前的文字（包括移除文本）
        /// </summary>
        public static string GetRemoveLastPreIndexOf(this string changeString, string removeString)
        {
            // The cut runs through the end of the first match. For example, "x/y/z" with "/" gives
            // "y/z".
            var index = changeString.IndexOf(removeString, StringComparison.Ordinal);
            if (index != -1)
            {
                changeString = changeString.Remove(0, index + removeString.Length);
            }
            return changeString;
        }

        /// <summary>
        /// 移除指定移除文字之前的文字（包括移除文本）
        /// </summary>
        public static string GetRemoveLastPreLastIndexOf(this string changeString, string removeString)
        {
            // For example, "x/y/z" with "/" gives "z", because the cut runs through the last
            // match.
            var index = changeString.LastIndexOf(removeString, StringComparison.Ordinal);
            if (index != -1)
            {
                changeString = changeString.Remove(0, index + removeString.Length);
            }
            return changeString;
        }

        /// <summary>
        /// 移除指定ch之后的文字（包括ch）
        /// </summary>
        public static string GetFileLastPath(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // The normalised copy is used only to find the index. Both strings have the same
            // length, so the original keeps its separators, and "a\\b/c.txt" gives "a\\b".
            var str = value.Replace('\\', '/');
            var index = str.LastIndexOf('/');
            if (index == -1)
            {
                return value;
            }
            return value.Remove(index, value.Length - index);
        }

        /// <summary>
        /// 获取路径固定文件名
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetFileName(this string value)
        {
            var str = MakePathPerfect(value);
            // When there is no separator the index is -1, so Remove(0, 0) returns the whole
            // string. For example, "a/b.txt" gives "b.txt".
            var index = str.LastIndexOf('/');
            return value.Remove(0, index + 1);
        }

        /// <summary>
        /// 清空标签内的字符
        /// </summary>
        public static string ClearTagChars(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                var matches = new List<Match>();

                // The lazy quantifiers make each match stop at the nearest closing '}' or '>'.
                foreach (Match item in Regex.Matches(value, @"\{.*?\}|<.*?>"))
                {
                    matches.Add(item);
                }

                for (var i = 0; i < matches.Count; i++)
                {
                    // Each match is located at its first remaining occurrence and removed from the
                    // prefix that ends there. For example, "a<b>c" gives the prefix "a<b>", then
                    // "a" plus "c", so "ac".
                    var index = value.IndexOf(matches[i].Value) + matches[i].Value.Length;
                    var str = value.Substring(0, index);
                    value = str.Replace(matches[i].Value, "") + value.Substring(index, value.Length - index);
                }
            }

            return value;
        }

        public static string MakePathPerfect(this string path)
        {
            return path.Replace("\\", "/");
        }
    }
}
