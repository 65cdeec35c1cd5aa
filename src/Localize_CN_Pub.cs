/// <summary>
/// Loads Config/localize/localize_CN_Pub into separate id/text records keyed by id and labelled
/// id(text). It uses its own VO instead of BaseLocalizeVO, and it has no publisher-removal flag.
/// </summary>
public class Localize_CN_PubCfg : CSVConfig<Localize_CN_PubVO, Localize_CN_PubCfg>, IConfigView
{
    public Localize_CN_PubCfg():base("Config/localize/localize_CN_Pub")
    {
    }

    protected override Localize_CN_PubVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_CN_PubVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_CN_PubVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}

public class Localize_CN_PubVO
{
	public string id;
	public string text;
}
