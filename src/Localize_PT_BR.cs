/// <summary>
/// Binds the localized-text base to Config/localize/localize_PT-BR, a hyphenated path under
/// underscored class names. Rows become id/text records keyed by id and labelled id(text).
/// </summary>
public class Localize_PT_BRCfg : BaseLocalizeCfg<Localize_PT_BRVO,Localize_PT_BRCfg>
{
    public Localize_PT_BRCfg() : base("Config/localize/localize_PT-BR")
    {
    }

    protected override Localize_PT_BRVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_PT_BRVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_PT_BRVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_PT_BRVO : BaseLocalizeVO
{
}
