using UnityEngine;
/// <summary>
/// 通过给予资产更名的功能
/// </summary>
public interface IReNameAble {
    /// <summary>
    /// Renames the asset this is on.
    /// </summary>
    void ReName();
}
