using PrineBex;
using UnityEngine;

/// <summary>
/// 挂在窗口预制体上的脚本
/// </summary>
public class EgoUIWindow : EgoUIScreen
{
    [Header("EgoUIWindow")]
    public bool isModal = true;

    [Range(0, 1)]
    public float modalAlpha = 0.7f;

    /// <summary>
    /// 返回键默认关闭窗口
    /// </summary>
    protected override void OnBack()
    {
        Close();
    }

    public void Close(bool useEffect = true)
    {
        // Closing goes through the owning EgoWindow; with any other owner nothing happens.
        if (RawOwner is EgoWindow window)
        {
            window.Close(useEffect);
        }
    }
}
