/// <summary>
/// Loads Config/localize/localize_Loader rows, each holding four string columns named id, Table,
/// Prefix and Field, keyed by id. The editor labels each row as id(Table). No other processing is
/// applied to any of the four values.
/// </summary>
public class Localize_LoaderCfg : CSVConfig<Localize_LoaderVO, Localize_LoaderCfg>, IConfigView
{
    public Localize_LoaderCfg():base("Config/localize/localize_Loader")
    {
    }

    protected override Localize_LoaderVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new Localize_LoaderVO();
        vo.id = data.GetString("id");
        vo.Table = data.GetString("Table");
        vo.Prefix = data.GetString("Prefix");
        vo.Field = data.GetString("Field");
        key = vo.id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, Localize_LoaderVO vo)
    {
        editorItem.displayName = $"{vo.id}({vo.Table})";
    }
}

public class Localize_LoaderVO
{
	public string id;
	public string Table;
	public string Prefix;
	public string Field;
}
