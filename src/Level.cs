/// <summary>
/// Loads Config/Level into LevelVO records keyed by Id and labelled Id(AudioId). The Id field
/// carries the SceneName marker and AudioId carries AudioIdAttribute, the same markers the scene
/// and audio fields use elsewhere.
/// </summary>
public class LevelCfg : CSVConfig<LevelVO, LevelCfg>, IConfigView
{
    public LevelCfg():base("Config/Level")
    {
    }

    protected override LevelVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new LevelVO();
        vo.Id = data.GetString("Id");
        vo.AudioId = data.GetString("AudioId");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, LevelVO vo)
    {
        editorItem.displayName = string.Format(
            "{0}({1})", vo.Id, vo.AudioId);
    }
}

public class LevelVO
{
	[SceneName] public string Id;
	[AudioIdAttribute] public string AudioId;
}
