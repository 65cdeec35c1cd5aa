/// <summary>
/// Loads Config/Diary into DiaryVO records keyed by Id, each with a Name and an OpenDefault flag
/// read as a boolean column, and shows every record in the editor as Id(Name) through
/// string.Format.
/// </summary>
public class DiaryCfg : CSVConfig<DiaryVO, DiaryCfg>, IConfigView
{
    public DiaryCfg() : base("Config/Diary")
    {
    }

    protected override DiaryVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new DiaryVO();
        vo.Id = data.GetString("Id");
        vo.Name = data.GetString("Name");
        vo.OpenDefault = data.GetBool("OpenDefault");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, DiaryVO vo)
    {
        editorItem.displayName = string.Format(
            "{0}({1})", vo.Id, vo.Name);
    }

   
}

public class DiaryVO
{
    public string Id;
    public string Name;
    public bool OpenDefault;
}
