using UnityEngine;

/// <summary>
/// 中文商店处理
/// </summary>
public class OnlyShowInOrderPublish : BaseObject
{
    protected override void OnStart()
    {
        bool show = true;
#if PLATFORM_OVERSEAS == false
    show = false;
#endif
        this.gameObject.SetActive(show);
    }
}
