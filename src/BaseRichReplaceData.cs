using System;

/// <summary>
/// 富文本标签的替换方式：开始标签和结束标签各自换成什么文本
/// </summary>
[Serializable]
public abstract class BaseRichReplaceData
{
    /// <summary>
    /// 开始标签的替换文本，tagParam 为标签的值
    /// </summary>
    public abstract string OnStartRichText(string tagParam);

    /// <summary>
    /// 结束标签的替换文本
    /// </summary>
    public abstract string OnEndRichText();

    /// <summary>
    /// 文本中标签写的值(&lt;tag=值&gt;)能否替换配置的参数
    /// </summary>
    protected virtual bool CanReplaceValue => true;

    /// <summary>
    /// 是否使用标签配置的参数
    /// </summary>
    protected virtual bool CanReplaceParams => true;

    /// <summary>
    /// 开始标签的结果：文本中写了值用文本的值，否则用配置的参数
    /// </summary>
    public string GetStartText(string tagValue, IRichTagParam param)
    {
        string tagParam = "";
        if (CanReplaceParams && param != null)
        {
            tagParam = param.ToString();
        }
        if (CanReplaceValue && !string.IsNullOrEmpty(tagValue))
        {
            tagParam = tagValue;
        }
        return OnStartRichText(tagParam);
    }

    /// <summary>
    /// 组合开始标签，如 &lt;color=red&gt;，没有参数时为 &lt;b&gt;
    /// </summary>
    protected string CombineStartTag(string tag, string param)
    {
        if (string.IsNullOrEmpty(param))
        {
            return "<" + tag + ">";
        }
        return "<" + tag + "=" + param + ">";
    }

    /// <summary>
    /// 组合结束标签，如 &lt;/color&gt;
    /// </summary>
    protected string CombineEndTag(string tag)
    {
        return "</" + tag + ">";
    }
}
