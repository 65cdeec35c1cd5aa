/// <summary>
/// 子存档接口
/// </summary>
public interface ISubSaveData
{
    /// <summary>
    /// The owner is passed in at init; the before and after hooks fire around each save or load of
    /// the named slot.
    /// </summary>
    void Internal_Init(PrineBex.BaseSaveData owner); // 初始化
    void Internal_SaveDataBefore(string slotName); // 存档前
    void Internal_SaveDataAfter(string slotName); // 存档后
    void Internal_LoadDataAfter(string slotName); // 读档后
    void Internal_DataDeleted(); // 删除后
    bool IsDirty { get; } // 是否有改动
}
