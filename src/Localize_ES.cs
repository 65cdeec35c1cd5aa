/// <summary>
/// Binds the localized-text base to Config/localize/localize_ES. Its overrides repeat the base
/// logic, so rows become id/text records keyed by id and labelled id(text).
/// </summary>
public class Localize_ESCfg : BaseLocalizeCfg<Localize_ESVO,Localize_ESCfg>
{
    public Localize_ESCfg() : base("Config/localize/localize_ES")
    {
    }

    protected override Localize_ESVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_ESVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_ESVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_ESVO : BaseLocalizeVO
{
}
