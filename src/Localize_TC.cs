/// <summary>
/// Binds the localized-text base to Config/localize/localize_TC. The overrides match the base
/// behaviour: id/text records keyed by id and shown as id(text).
/// </summary>
public class Localize_TCCfg : BaseLocalizeCfg<Localize_TCVO,Localize_TCCfg>
{
    public Localize_TCCfg() : base("Config/localize/localize_TC")
    {
    }

    protected override Localize_TCVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_TCVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_TCVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_TCVO : BaseLocalizeVO
{
}
