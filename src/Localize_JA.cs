/// <summary>
/// Binds the localized-text base to Config/localize/localize_JA. Its overrides match the base, so
/// every row becomes an id/text record keyed by id and labelled id(text).
/// </summary>
public class Localize_JACfg : BaseLocalizeCfg<Localize_JAVO,Localize_JACfg>
{
    public Localize_JACfg() : base("Config/localize/localize_JA")
    {
    }

    protected override Localize_JAVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_JAVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_JAVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_JAVO : BaseLocalizeVO
{
}
