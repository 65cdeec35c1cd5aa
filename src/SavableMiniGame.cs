/// <summary>
/// 可存档的小游戏：打开时按 SaveKey 从 MiniGameInputSaveData 读出进度，关闭时写回
/// </summary>
public class SavableMiniGame : BaseMiniGame
{
    /// <summary>
    /// 存档键，默认用 gameId
    /// </summary>
    protected virtual string SaveKey => gameId;

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        // 没有存档时读到空字符串
        OnLoadSaveData(MiniGameInputSaveData.Instance.GetData(SaveKey, ""));
    }

    protected override void OnClosingHandle()
    {
        base.OnClosingHandle();
        MiniGameInputSaveData.Instance.SetData(SaveKey, GetSaveContent());
    }

    /// <summary>
    /// 读取存档内容
    /// </summary>
    protected virtual void OnLoadSaveData(string content)
    {
    }

    /// <summary>
    /// 需要存档的内容
    /// </summary>
    protected virtual string GetSaveContent()
    {
        return "";
    }
}
