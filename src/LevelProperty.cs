using UnityEngine;

/// <summary>
/// 关卡属性
/// </summary>
public struct LevelProperty
{
    /// <summary>
    /// A default value has hasData false, marking no stored level.
    /// </summary>
    public bool hasData;
    /// <summary>
    /// 关卡地图
    /// </summary>
    public string level;
    public DoorId door;
    /// <summary>
    /// 剧情要点
    /// </summary>
    public StoryId story;
}
