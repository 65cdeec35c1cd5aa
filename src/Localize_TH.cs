/// <summary>
/// Binds the localized-text base to Config/localize/localize_TH. Its overrides duplicate the base,
/// so rows become id/text records keyed by id and labelled id(text).
/// </summary>
public class Localize_THCfg : BaseLocalizeCfg<Localize_THVO,Localize_THCfg>
{
    public Localize_THCfg() : base("Config/localize/localize_TH")
    {
    }

    protected override Localize_THVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_THVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_THVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_THVO : BaseLocalizeVO
{
}
