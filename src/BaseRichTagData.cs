using System;
using UnityEngine;

/// <summary>
/// 一个富文本标签：文本中的 &lt;tagName=值&gt; 和 &lt;/tagName&gt; 按 replaceData 替换
/// </summary>
[Serializable]
public class BaseRichTagData
{
    /// <summary>
    /// 标签名
    /// </summary>
    public string tagName;

    [SerializeReference]
    public BaseRichReplaceData replaceData;

    /// <summary>
    /// 文本中的标签没有写值时使用的参数
    /// </summary>
    [SerializeReference]
    public IRichTagParam param;

    /// <summary>
    /// 标签的替换结果，"/"开头的是结束标签
    /// </summary>
    public string GetResult(string tagKey, string tagValue)
    {
        if (tagKey.StartsWith("/"))
        {
            return replaceData.OnEndRichText();
        }
        return replaceData.GetStartText(tagValue, param);
    }
}
