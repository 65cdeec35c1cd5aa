using UnityEngine;

/// <summary>
/// 中文商店处理
/// </summary>
public class OnlyShowInOrderPublish : BaseObject
{
    protected override void OnStart()
    {
        bool flag = true;
#if PLATFORM_OVERSEAS == false
    flag = false;
#endif
        this.gameObject.SetActive(flag);
    }
}
