/*
 * Manages a dimming overlay placed behind a window. Show binds it to an ALWindow, moves it under
 * that window's parent at the window's sibling position, and applies the window's modalAlpha.
 * Clicks are forwarded to the bound window until Close clears the binding and hides the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor.UserLogin
{
/// <summary>
/// 弹窗相关脚本类，包含窗口层级管理、暗幕的特效、暗幕点击事件响应等。
/// </summary>
public class ALDarkModal : ALBaseObject
{
    /// <summary>
    /// 暗幕组件
    /// </summary>
    public Image darkImage;
    //绑定的窗体
    private ALWindow bindWindow;
    
    private int _currentDepth;   

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="parent"></param>
    public void Show(ALWindow parent)
    {
        bindWindow = parent;
        this.gameObject.SetActive(true);
        if (parent != null)
        {
            //设置锚点和层级
            RectTransform rectTrans = (RectTransform)this.transform;
            if (rectTrans)
            {
                if (this.transform.parent != parent.transform.parent)
                    this.transform.SetParent(parent.transform.parent);
                // Moving to last first and then to parent.Depth places the overlay at that index
                // among the window's siblings, and the index it actually takes is read back into
                // _currentDepth.
                this.transform.SetAsLastSibling();
                this.transform.SetSiblingIndex(parent.Depth);
                _currentDepth = this.transform.GetSiblingIndex();
            }
            //设置暗幕透明度
            var color = darkImage.color;
            if (color.a != parent.modalAlpha)
            {
                color.a = parent.modalAlpha;
                darkImage.color = color;
            }
        }
    }

    /// <summary>
    /// 点击灰色暗幕
    /// </summary>
    public void OnClickDarkModal()
    {
        if (bindWindow != null)
        {
            //通知窗口
            bindWindow.ClickDarkModal();
        }
    }

    public void Close()
    {
        bindWindow = null;
        this.gameObject.SetActive(false);
    }

    public int CurrentDepth => _currentDepth;
}

}
