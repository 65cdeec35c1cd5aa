public class PropCfg : CSVConfig<PropVO, PropCfg>, IConfigView
{
    public PropCfg() : base("Config/Prop")
    {
    }

    protected override PropVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new PropVO();
        vo.Id = data.GetString("Id");
        vo.Name = data.GetString("Name");
        vo.Icon = data.GetString("Icon");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, PropVO vo)
    {
        editorItem.displayName = $"{vo.Id}({vo.Name})";
    }
}

public class PropVO
{
    public string Id;
    public string Name;
    public string Icon;

    /// <summary>
    /// Icon is a bare name, so an Icon of "key" gives the path "PropIcon/key".
    /// </summary>
    public string PropPath
    {
        get { return "PropIcon/" + Icon; }
    }
}
