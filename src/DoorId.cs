/// <summary>
/// 门的标识，none 表示不指定出生的门
/// </summary>
public enum DoorId
{
    none,
    door1,
    door2,
}
