/// <summary>
/// Binds the localized-text base to Config/localize/localize_UA. The decode and label overrides
/// repeat the base: id/text records keyed by id and shown as id(text).
/// </summary>
public class Localize_UACfg : BaseLocalizeCfg<Localize_UAVO,Localize_UACfg>
{
    public Localize_UACfg() : base("Config/localize/localize_UA")
    {
    }

    protected override Localize_UAVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_UAVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_UAVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_UAVO : BaseLocalizeVO
{
}
