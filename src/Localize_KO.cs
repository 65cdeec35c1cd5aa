/// <summary>
/// Binds the localized-text base to Config/localize/localize_KO. The decode and label overrides
/// repeat the base logic: id/text records keyed by id and shown as id(text).
/// </summary>
public class Localize_KOCfg : BaseLocalizeCfg<Localize_KOVO,Localize_KOCfg>
{
    public Localize_KOCfg() : base("Config/localize/localize_KO")
    {
    }

    protected override Localize_KOVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_KOVO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_KOVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}


public class Localize_KOVO : BaseLocalizeVO
{
}
