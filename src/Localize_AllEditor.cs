/*
 * Builds one combined editing record per text id from a table that holds the CN text plus four
 * columns for each language listed in LanguageCfg. Decoding needs LanguageCfg.Instance loaded
 * first, because its ConfigList decides which column groups are read and in what order the items
 * are created. Each language's group of columns starts with a name taken from that language's file
 * path, and the same name is used again when the record is written back. The VO answers
 * per-language queries from its items. Chinese is the exception: it is served from localize_CN,
 * and its item is never written back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row keys come from the id column. Each decoded VO holds one item per usable language, built in
/// the same order as LanguageCfg's list.
/// </summary>
public class Localize_AllEditorCfg : CSVConfig<Localize_AllEditorVO, Localize_AllEditorCfg>, IConfigView
{
    public Localize_AllEditorCfg() : base("Config/localize/localize_AllEditor")
    {
    }

    protected override Localize_AllEditorVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_AllEditorVO();
        vo.id = data.GetString("id");
        vo.localize_CN = data.GetString("localize_CN");

        // 读取所有表格数据
        foreach (var languageVO in LanguageCfg.Instance.ConfigList)
        {
            // The derived name is the prefix for all four of this language's columns. A language
            // whose name comes out empty gets no item, so later queries for it return empty
            // strings and setters ignore it.
            var fileName = StringEx.GetRemoveLastPreLastIndexOf(languageVO.file, "/");
            if (string.IsNullOrEmpty(fileName)) continue;

            vo.localize_AllEditorItems.Add(
                new Localize_AllEditorItem()
                {
                    languageId = languageVO.languageId,
                    fileName = fileName,
                    localize_Target = data.GetString(fileName),
                    localize_TargetUpperFirst = data.GetString(fileName + "_UpperFirst"),
                    localize_Target_Override = data.GetString(fileName + "_Override"),
                    isNewChange = data.GetBool(fileName + "_isNewChange")
                });
        }

        // The value read from the row replaces the field's default of true.
        vo.NeedTranslate = data.GetBool("NeedTranslate");
        // This has to run after the loop, because the English item only exists once the loop has
        // created it. The plain isNewChange column then overwrites the flag read from English's
        // suffixed column. If there is no English item, nothing happens.
        vo.SetIsNewChange(LanguageId.English, data.GetBool("isNewChange"));
        
        key = vo.id;
        return vo;
    }

    protected override void OnProviderTableDataHandle(Dictionary<string, string> tableData, Localize_AllEditorVO vo)
    {
        // The base handler runs first. The per-language columns are then added to the same
        // dictionary.
        base.OnProviderTableDataHandle(tableData, vo);

        foreach (var localize_AllEditorItem in vo.localize_AllEditorItems)
        {
            // Chinese text has no per-language columns here. GetLanguageText serves it from
            // localize_CN.
            if (localize_AllEditorItem.languageId == LanguageId.Chinese) continue;
            tableData.SetValue(localize_AllEditorItem.fileName, localize_AllEditorItem.localize_Target);
            tableData.SetValue(localize_AllEditorItem.fileName + "_UpperFirst", localize_AllEditorItem.localize_TargetUpperFirst);
            tableData.SetValue(localize_AllEditorItem.fileName + "_Override", localize_AllEditorItem.localize_Target_Override);
            tableData.SetValue(localize_AllEditorItem.fileName + "_isNewChange", localize_AllEditorItem.isNewChange.ToString());
            // English's flag is read back from the plain column, so it is written there too.
            if (localize_AllEditorItem.languageId == LanguageId.English) tableData.SetValue("isNewChange", localize_AllEditorItem.isNewChange.ToString());
        }
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_AllEditorVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.localize_CN})";
    }
}

public class Localize_AllEditorVO
{
    public string id;
    public string localize_CN;
    public bool NeedTranslate = true;
    /// <summary>
    /// Holds one item per usable language from LanguageCfg, filled only during decode. Lookups
    /// below take the first item whose languageId matches.
    /// </summary>
    public List<Localize_AllEditorItem> localize_AllEditorItems = new List<Localize_AllEditorItem>();
    
    /// <summary>
    /// Returns the best text for display. Override wins, then UpperFirst, then the plain text, with
    /// null and empty both counting as missing. Example: Override "", UpperFirst "Hello", Target
    /// "hello" gives "Hello". With no matching item it returns the empty string. When all three are
    /// missing it returns Target as it is, which may be null.
    /// </summary>
    public string CheckText(LanguageId languageId)
    {
        string targetText = string.Empty;
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == languageId);
        if (findItem != null)
        {
            targetText = findItem.localize_Target_Override;

            if (string.IsNullOrEmpty(targetText))
            {
                targetText = findItem.localize_TargetUpperFirst;
            }

            if (string.IsNullOrEmpty(targetText))
            {
                targetText = findItem.localize_Target;                
            }           
        }

        return targetText;
    }
    
    /// <summary>
    /// Chinese skips the item list and returns localize_CN. Every other language gets only the
    /// plain text, without the override or UpperFirst fallbacks that CheckText applies.
    /// </summary>
    public string GetLanguageText(LanguageId languageId)
    {
        if (languageId == LanguageId.Chinese)
        {
            return localize_CN;
        }

        string targetText = string.Empty;
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == languageId);
        if (findItem != null)
        {
            targetText = findItem.localize_Target;
        }

        return targetText;
    }

    /// <summary>
    /// Unlike GetLanguageText, this has no Chinese case, so Chinese returns the empty string unless
    /// an item for Chinese exists.
    /// </summary>
    public string GetLanguageTextUpperFirst(LanguageId languageId)
    {
        string targetText = string.Empty;
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == languageId);
        if (findItem != null)
        {
            targetText = findItem.localize_TargetUpperFirst;
        }

        return targetText;
    }
    
    /// <summary>
    /// This setter and the three below change only the first item matching the language. They do
    /// nothing when the language has no item, so they can never add a language.
    /// </summary>
    public void SetLanguageText(LanguageId languageId, string newText)
    {
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == languageId);
        if (findItem != null)
        {
            findItem.localize_Target = newText;
        }
    }
    
    public void SetLanguageTextOverride(LanguageId languageId, string newText)
    {
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == languageId);
        if (findItem != null)
        {
            findItem.localize_Target_Override = newText;
        }
    }
    
    public void SetLanguageTextUpperFirst(LanguageId languageId, string newText)
    {
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == languageId);
        if (findItem != null)
        {
            findItem.localize_TargetUpperFirst = newText;
        }
    }
    
    /// <summary>
    /// Decode uses this to apply the plain isNewChange column to English.
    /// </summary>
    public void SetIsNewChange(LanguageId toLanguageId, bool isNewChange)
    {
        var findItem = localize_AllEditorItems.Find(languageItem => languageItem.languageId == toLanguageId);
        if (findItem != null)
        {
            findItem.isNewChange = isNewChange;
        }
    }
}

/// <summary>
/// Per-language state of one text id. fileName is the column prefix used both when reading and when
/// writing the row.
/// </summary>
public class Localize_AllEditorItem
{
    public LanguageId languageId;
    public string fileName;
    public string localize_Target;
    public string localize_TargetUpperFirst;
    public string localize_Target_Override;
    public bool isNewChange;
}
