/// <summary>
/// Loads the Config/AnimationId table into AnimationIdVO records with an Id and a Name, keys each
/// record by its Id, and labels it in the editor as Id(Name).
/// </summary>
public class AnimationIdCfg : CSVConfig<AnimationIdVO, AnimationIdCfg>, IConfigView
{
    public AnimationIdCfg() : base("Config/AnimationId")
    {
    }

    protected override AnimationIdVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new AnimationIdVO();
        vo.Id = data.GetString("Id");
        vo.Name = data.GetString("Name");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, AnimationIdVO vo)
    {
        editorItem.displayName = $"{vo.Id}({vo.Name})";
    }
}

public class AnimationIdVO
{
    public string Id;
    public string Name;
}
