using UnityEngine;

/// <summary>
/// 拾取仙草时发出的数据（TryGetPill 事件）
/// </summary>
public class PillGetEventData
{
    public Sprite icon;
    public string pillId;
    public Vector3 fromPos;
}
