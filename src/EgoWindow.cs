using PrineBex;
using UnityEngine;

/// <summary>
/// 窗口：由 Visitor.Window 打开关闭，模态窗口下方显示暗幕
/// </summary>
public class EgoWindow : EgoScreen
{
    public bool isModal = true;

    public float modalAlpha = 0.7f;

    /// <summary>
    /// 预制体上挂有 EgoUIWindow 时使用它的设置
    /// </summary>
    public bool IsModal => _uiScreen is EgoUIWindow uiWindow ? uiWindow.isModal : isModal;

    /// <summary>
    /// Same rule as IsModal: an EgoUIWindow on the prefab overrides these fields.
    /// </summary>
    public float ModalAlpha => _uiScreen is EgoUIWindow uiWindow ? uiWindow.modalAlpha : modalAlpha;

    /// <summary>
    /// 在窗口层中的显示顺序
    /// </summary>
    public int Depth
    {
        // Depth is the sibling index, so a higher value is drawn later and sits on top of the
        // other windows.
        get { return transform != null ? transform.GetSiblingIndex() : 0; }
        set
        {
            if (transform != null)
            {
                transform.SetSiblingIndex(value);
            }
        }
    }

    /// <summary>
    /// 点击了窗口下的暗幕：没有窗口处理，不做任何事
    /// </summary>
    internal void Internal_ClickModal()
    {
    }

    /// <summary>
    /// 返回键默认关闭窗口
    /// </summary>
    protected override void OnBack()
    {
        Close();
    }

    public void Close(bool useEffect = true)
    {
        // Without an owner nothing happens.
        _owner?.Close(useEffect);
    }
}
