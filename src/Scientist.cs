/// <summary>
/// Loads Config/Scientist into ScientistVO records with a SceneName, a Name and a Desc, keyed by
/// Id. The editor label joins SceneName and Name with no separator: Id "s1", SceneName "Lab" and
/// Name "Chief" give "s1(LabChief)".
/// </summary>
public class ScientistCfg : CSVConfig<ScientistVO, ScientistCfg>, IConfigView
{
    public ScientistCfg() : base("Config/Scientist")
    {
    }

    protected override ScientistVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new ScientistVO();
        vo.Id = data.GetString("Id");
        vo.SceneName = data.GetString("SceneName");
        vo.Name = data.GetString("Name");
        vo.Desc = data.GetString("Desc");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, ScientistVO vo)
    {
        editorItem.displayName = vo.Id + "(" + vo.SceneName + vo.Name + ")";
    }
}

public class ScientistVO
{
    public string Id;
    [SceneName] public string SceneName;
    public string Name;
    public string Desc;
}
