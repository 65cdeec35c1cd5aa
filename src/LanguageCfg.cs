/*
 * Language table loaded from "Config/localize/language". Each row becomes a LanguageVO keyed by
 * its id column, and the id is also parsed into LanguageId. Lookups take a LanguageId and use its
 * name as the key.
 */
using UnityEngine;
/// <summary>
/// 语言配置
/// </summary>
public class LanguageCfg :CSVConfig<LanguageVO,LanguageCfg>,IConfigView
{

    public LanguageCfg() : base ("Config/localize/language")
    {

    }

    protected override LanguageVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        LanguageVO vo = new LanguageVO();
        vo.inited = true;
        vo.id = data.GetString("id");
        vo.file = data.GetString("file");
        vo.displayName = data.GetString("displayName");
        try
        {
            // Enum.Parse throws on an unknown name; that is caught below and leaves languageId at
            // its default. A numeric id that names no member still parses, is logged, and is
            // assigned anyway.
            object enumV = System.Enum.Parse(typeof(LanguageId), vo.id);
            if (!System.Enum.IsDefined(typeof(LanguageId),enumV))
            {
                Debug.LogError("语言id配置错误：" + vo.id);
            }
            vo.languageId =(LanguageId) enumV;
        }
        catch (System.Exception e)
        {

            DebugLogger.Log("#ffffff", "LanguageCfg.OnDecodeCSVHandle Error", string.Format("{0}", e));
        }
        // The key stays the raw id even when parsing failed, so the row is still stored.
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, LanguageVO vo)
    {
        editorItem.displayName = string.Format("{0}({1})", vo.id, vo.displayName);
    }

    public LanguageVO GetLanguageData(LanguageId languageId)
    {
        return GetData(languageId.ToString());
    }

    public bool HasLanguage(LanguageId languageId)
    {
        return csvData.HasData(languageId.ToString());
    }

    public LanguageVO GetFirstLanguage()
    {
        var configDatas = GetConfigList();
        if (configDatas.Count>0)
        {
            return configDatas[0];
        }
        return new LanguageVO();
    }

    public LanguageId DefaultLanguage
    {
        get
        {
            LanguageVO firstData = GetFirstLanguage();
            // Uses the first row's languageId. An empty table gives an uninitialized LanguageVO,
            // and so English.
            if (firstData.inited)
            {
                return firstData.languageId;
            }
            else
            {
                return LanguageId.English;
            }
        }
    }
}
