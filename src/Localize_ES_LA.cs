/// <summary>
/// Binds the localized-text base to Config/localize/localize_ES-LA; note the hyphen in the path
/// while the class names use an underscore. Rows become id/text records keyed by id.
/// </summary>
public class Localize_ES_LACfg : BaseLocalizeCfg<Localize_ES_LAVO,Localize_ES_LACfg>
{
    public Localize_ES_LACfg() : base("Config/localize/localize_ES-LA")
    {
    }

    protected override Localize_ES_LAVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_ES_LAVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_ES_LAVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_ES_LAVO : BaseLocalizeVO
{
}
