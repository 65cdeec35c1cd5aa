/*
 * Deactivates its GameObject on start, with no condition checked.
 */
using UnityEngine;

/// <summary>
/// 中文商店处理
/// </summary>
public class OnlyShowInPlatformChina : BaseObject
{
    protected override void OnStart()
    {
        this.gameObject.SetActive(false);
    }
}
