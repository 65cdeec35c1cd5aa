/// <summary>
/// Binds the localized-text base to Config/localize/localize_FR. The overrides duplicate the base's
/// decoding and labelling, giving id/text records keyed by id and shown as id(text).
/// </summary>
public class Localize_FRCfg : BaseLocalizeCfg<Localize_FRVO,Localize_FRCfg>
{
    public Localize_FRCfg() : base("Config/localize/localize_FR")
    {
    }

    protected override Localize_FRVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_FRVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_FRVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_FRVO : BaseLocalizeVO
{
}
