/// <summary>
/// Binds the shared localized-text base to Config/localize/localize_DE. Its overrides do the same
/// as the base, giving id/text records keyed by id and labelled id(text).
/// </summary>
public class Localize_DECfg : BaseLocalizeCfg<Localize_DEVO,Localize_DECfg>
{
    public Localize_DECfg() : base("Config/localize/localize_DE")
    {
    }

    protected override Localize_DEVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_DEVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_DEVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_DEVO : BaseLocalizeVO
{
}
