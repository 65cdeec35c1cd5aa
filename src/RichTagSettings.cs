using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 富文本标签配置，从 Resources 下名为 "RichTagSettings" 的资源读取
/// </summary>
[CreateAssetMenu(fileName = "RichTagSettings", menuName = "Ego/RichTag Setting")]
public class RichTagSettings : BaseScriptableObject
{
    private static RichTagSettings _instance;
    public static RichTagSettings Instance
    {
        get
        {
            // The settings are loaded once and cached. If the asset is missing, Load returns null
            // and is retried on every access.
            if (_instance == null)
            {
                _instance = Resources.Load<RichTagSettings>("RichTagSettings");
            }
            return _instance;
        }
    }

    public List<BaseRichTagData> tagDatas = new List<BaseRichTagData>();

    /// <summary>
    /// 按标签名查找，结束标签去掉"/"再查找，没有时返回null
    /// </summary>
    public BaseRichTagData FindMatchTagData(string tagKey)
    {
        // TrimStart removes every leading '/', so "/b" and "b" find the same entry.
        string tagName = tagKey.TrimStart('/');
        // If names are duplicated, the first entry in the list wins.
        return tagDatas.Find(item => item.tagName == tagName);
    }
}
