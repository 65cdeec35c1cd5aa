/// <summary>
/// Generic base for per-language text tables: the derived type passes its CSV path, each row
/// becomes a VO holding an id and a text keyed by that id, and the editor shows it as id(text).
/// </summary>
public class BaseLocalizeCfg<VO, Cfg> : CSVConfig<VO, Cfg>, IConfigView, ILocalizeCfg
    where VO : BaseLocalizeVO, new()
    where Cfg : BaseLocalizeCfg<VO, Cfg>, new()
{
    public BaseLocalizeCfg(string filePaht) : base(filePaht)
    {
    }

    protected override VO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new VO();
        vo.id = data.GetString("id");
        vo.text = data.GetString("text");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, VO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.text})";
    }
}

public class BaseLocalizeVO
{
    public string id;
    public string text;
}
