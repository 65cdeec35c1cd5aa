/*
 * Rewrites rich-text tags in a string. TextTagParser splits the text into symbols and the key and
 * value of each tag are parsed. RichTagSettings then supplies the data object for that key, and
 * its GetResult output replaces the tag. Plain symbols pass through unchanged, and all symbols are
 * joined in their original order.
 */
using System.Collections.Generic;
using UnityEngine;
using RedBlueGames.Tools.TextTyper;

public class RichTagManager
{
    private static RichTagManager _instance;
    public static RichTagManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new RichTagManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 将文本中的Tag替换成结果
    /// </summary>
    public string CovertText(string text)
    {
        // Null or empty input returns an empty string rather than null.
        if (string.IsNullOrEmpty(text)) return "";

        List<TextTagParser.TextSymbol> symbols = TextTagParser.CreateSymbolListFromText(text);
        string covertText = "";
        foreach (var item in symbols)
        {
            if (item == null)
            {
                continue;
            }
            string showText = item.Text;
            if (item.IsTag)
            {
                //是标签 获取标签内容
                GetTagKeyAndValue(item.Text,out string tagKey,out string tagValue);
                // A tag whose key is empty is left as written.
                if (!string.IsNullOrEmpty(tagKey))
                {
                    //根据标签找到表达式映射数据
                    BaseRichTagData data = RichTagSettings.Instance.FindMatchTagData(tagKey);
                    if (data != null)
                    {
                        string covertResult = data.GetResult(tagKey, tagValue);
                        if (covertResult != null)
                        {
                            // A tag with no matching data is kept as its original text; an empty
                            // result removes the tag.
                            showText = covertResult;
                        }
                    }
                }
            }
            covertText += showText;
        }

        return covertText;
    }

    /// <summary>
    /// 解析标签的键和值
    /// </summary>
    public void GetTagKeyAndValue(string text,out string returnTag,out string returnValue)
    {
        // Strips leading '<' and trailing '>' characters, then splits on '='. "<color=red>" gives
        // key "color" and value "red", "<b>" gives key "b" and an empty value, and for "<a=b=c>"
        // only "b" is returned as the value.
        string[] keyAndValues =  text.TrimStart('<').TrimEnd('>').Split('=');
        //key
        if(keyAndValues.Length > 0)
        {
            returnTag = keyAndValues[0];
        }
        else
        {
            returnTag = "";
        }
        //value
        if (keyAndValues.Length > 1)
        {
            returnValue = keyAndValues[1];
        }
        else
        {
            returnValue = "";
        }
    }
}
