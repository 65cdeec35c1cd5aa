/// <summary>
/// Loads Config/GameId rows into GameIdVO records holding an Id and a Name, keys each record by its
/// Id, and labels the editor entry as Id(Name).
/// </summary>
public class GameIdCfg : CSVConfig<GameIdVO, GameIdCfg>, IConfigView
{
    public GameIdCfg() : base("Config/GameId")
    {
    }

    protected override GameIdVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new GameIdVO();
        vo.Id = data.GetString("Id");
        vo.Name = data.GetString("Name");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, GameIdVO vo)
    {
        editorItem.displayName = $"{vo.Id}({vo.Name})";
    }
}

public class GameIdVO
{
    public string Id;
    public string Name;
}
