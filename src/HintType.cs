using UnityEngine;
/// <summary>
/// 提示类型
/// </summary>
public enum HintType {
    /// <summary>
    /// none is -1, so game is 0 and is also the default value of a HintType field.
    /// </summary>
    none = -1,
    game,
    talk,
    prop
}
