/// <summary>
/// Points the base localized-text table at Config/localize/localize_AR. Its decode and label
/// overrides repeat the base logic, so each row still becomes an id/text pair keyed by id and shown
/// as id(text).
/// </summary>
public class Localize_ARCfg : BaseLocalizeCfg<Localize_ARVO,Localize_ARCfg>
{
    public Localize_ARCfg() : base("Config/localize/localize_AR")
    {
    }

    protected override Localize_ARVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_ARVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_ARVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_ARVO : BaseLocalizeVO
{
}
