/// <summary>
/// Binds the localized-text base to Config/localize/localize_PT-PT, with a hyphen in the path and
/// underscores in the class names. Rows become id/text records keyed by id.
/// </summary>
public class Localize_PT_PTCfg : BaseLocalizeCfg<Localize_PT_PTVO,Localize_PT_PTCfg>
{
    public Localize_PT_PTCfg() : base("Config/localize/localize_PT-PT")
    {
    }

    protected override Localize_PT_PTVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_PT_PTVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_PT_PTVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_PT_PTVO : BaseLocalizeVO
{
}
