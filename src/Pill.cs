/*
 * Loads Config/Pill into PillVO records keyed by Id and labelled Id(SceneName). Each record holds
 * a scene name, an IsRedPill flag and an UnlockDiary list that ConfigUtil.Parser2List builds from
 * a single string column. The private DiaryList property builds dropdown items from
 * DiaryCfg.Instance.
 */
using System.Collections;
using System.Collections.Generic;

public class PillCfg : CSVConfig<PillVO, PillCfg>, IConfigView
{
    public PillCfg() : base("Config/Pill")
    {
    }

    protected override PillVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new PillVO();
        vo.Id = data.GetString("Id");
        vo.SceneName = data.GetString("SceneName");
        vo.UnlockDiary = ConfigUtil.Parser2List(data.GetString("UnlockDiary"));
        vo.IsRedPill = data.GetBool("IsRedPill");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, PillVO vo)
    {
        editorItem.displayName = $"{vo.Id}({vo.SceneName})";
    }
}

public class PillVO
{
    public string Id;

    [SceneName]  //防止场景名写错，可以从下拉框中选择场景名
    public string SceneName;

    public List<string> UnlockDiary;

    public bool IsRedPill;

    private IEnumerable DiaryList
    {
        get { return ConfigUtil.GetConfigDropdownItems(DiaryCfg.Instance); }
    }
}
