using UnityEngine;

/// <summary>
/// 红点节点：按路径显示红点，路径或其子路径有红点时亮起
/// </summary>
public class RedPointItem : BaseObject
{
    /// <summary>
    /// 红点路径，见 RedPath
    /// </summary>
    public string redPointPath;

    /// <summary>
    /// 红点图标
    /// </summary>
    public GameObject redPoint;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled or destroyed
        // item off the module's event.
        RedPointModule.Instance.OnRedPointStateChanged += OnRedPointStateChanged;
        // Changes made while the item was disabled were missed, so it refreshes here.
        UpdateRedPoint();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        RedPointModule.Instance.OnRedPointStateChanged -= OnRedPointStateChanged;
    }

    void OnRedPointStateChanged(string path)
    {
        // 任何路径变化都可能影响本节点（子路径变化会影响父节点），所以都重新计算
        UpdateRedPoint();
    }

    void UpdateRedPoint()
    {
        // redPoint must be assigned. Its active state always mirrors the module's answer for
        // redPointPath.
        redPoint.SetActive(RedPointModule.Instance.GetRedPointActive(redPointPath));
    }
}
