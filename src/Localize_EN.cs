/// <summary>
/// Binds the shared localized-text base to Config/localize/localize_EN. The decode and label
/// overrides match the base behaviour: id/text pairs keyed by id and shown as id(text).
/// </summary>
public class Localize_ENCfg : BaseLocalizeCfg<Localize_ENVO,Localize_ENCfg>
{
    public Localize_ENCfg() : base("Config/localize/localize_EN")
    {
    }


    protected override Localize_ENVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_ENVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_ENVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}

public class Localize_ENVO : BaseLocalizeVO
{
}
