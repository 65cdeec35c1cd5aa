/*
 * Localization text table whose rows map an id to a text, read from the file named in the
 * constructor or loaded later through LoadFile. Besides text lookup it builds a popup list of
 * id(text) labels and caches it until the parser resets. That list also feeds a static Odin
 * dropdown drawn from the manager's primary table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrineBex;
/// <summary>
/// 语言数据表,支持主和辅语言
/// </summary>
public class LocalizationCfg :CSVConfig<LocalizeVO>
{
    public LocalizationCfg() : base()
    {
    }
    public LocalizationCfg( string fileName):base( fileName)
    {
       
    }

    protected override LocalizeVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        LocalizeVO vo = new LocalizeVO();
        vo.inited = true;
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    List<PopUpDataCollection> _cacheSelectionList;
    protected override void OnParserResetHandle()
    {
        base.OnParserResetHandle();
        // Dropping the cache here makes the next GetSelectionList rebuild from the reloaded rows.
        _cacheSelectionList = null;
    }
    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, LocalizeVO vo)
    {
        editorItem.displayName = string.Format("{0}({1})", vo.id,vo.text);
    }

    public List<PopUpDataCollection> GetSelectionList(string filter,int maxChar)
    {
        // The list is built only when no cache exists, so the filter and maxChar of the building
        // call shape the list that later calls receive.
        if(_cacheSelectionList == null)
        {
            _cacheSelectionList = new List<PopUpDataCollection>();
            var allDatas = GetConfigList();
            foreach (var configData in allDatas)
            {
                string id = configData.id;
                string text = configData.text;
                // A row is kept when the filter is empty or occurs in the lowercased id or text.
                if (string.IsNullOrEmpty(filter) ||
                    text.ToLower().Contains(filter) ||
                    id.ToLower().Contains(filter))
                {
                    PopUpDataCollection item = new PopUpDataCollection();
                    string fullGuiLable = string.Format("{0}({1})", id, text);
                    fullGuiLable = EgoTool.RemoveRichTags(fullGuiLable);
                    // Labels longer than a positive maxChar are cut and given a suffix: with
                    // maxChar 10, "greet(Hello)" becomes "greet(Hell...".
                    if (maxChar > 0 && fullGuiLable.Length > maxChar)
                    {
                        fullGuiLable = fullGuiLable.Substring(0, maxChar) + "...";
                    }
                    item.guiLabel = fullGuiLable;
                    item.stringValue = id;
                    _cacheSelectionList.Add(item);
                }
            }
        }
        return _cacheSelectionList;
    }

    public static IEnumerable TextDropDownItems
    {
        get
        {
            Sirenix.OdinInspector.ValueDropdownList<string> selectTypeMap = new Sirenix.OdinInspector.ValueDropdownList<string>();
            // Called with no filter and no length cap. Reaching PrimaryLocalizeCfg also
            // initializes the manager in edit mode if needed.
            var defTextSelectionList = LocalizationManager.Instance.PrimaryLocalizeCfg.GetSelectionList("", 0);
            foreach (var item in defTextSelectionList)
            {            
                selectTypeMap.Add(new Sirenix.OdinInspector.ValueDropdownItem<string>() { Text = item.guiLabel, Value = item.stringValue });
            }
            return selectTypeMap;
        }
    }

    public string GetText(string key)
    {
        LocalizeVO vo = GetData(key);
        return vo.text;
    }
}
