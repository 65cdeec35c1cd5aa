/// <summary>
/// Loads Config/localize/localize_CN as its own table rather than through BaseLocalizeCfg. Each row
/// gives an id, a text and an IsPublisherRemove flag, is keyed by id, and is shown as id(text).
/// </summary>
public class Localize_CNCfg : CSVConfig<Localize_CNVO, Localize_CNCfg>, IConfigView
{
    public Localize_CNCfg():base("Config/localize/localize_CN")
    {
    }

    protected override Localize_CNVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_CNVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        vo.IsPublisherRemove = data.GetBool("IsPublisherRemove");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_CNVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}

public class Localize_CNVO
{
	public string id;
	public string text;
	public bool IsPublisherRemove;
}
