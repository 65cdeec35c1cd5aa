/// <summary>
/// Binds the localized-text base to Config/localize/localize_RU. Its overrides repeat the base
/// logic, giving id/text records keyed by id and labelled id(text).
/// </summary>
public class Localize_RUCfg : BaseLocalizeCfg<Localize_RUVO,Localize_RUCfg>
{
    public Localize_RUCfg() : base("Config/localize/localize_RU")
    {
    }

    protected override Localize_RUVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_RUVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_RUVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_RUVO : BaseLocalizeVO
{
}
