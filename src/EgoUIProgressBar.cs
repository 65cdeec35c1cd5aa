using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI 进度条：value 为 0~1，显示为 fill 图片的 fillAmount
/// </summary>
public class EgoUIProgressBar : BaseObject
{
    public Image fill;
    [Range(0f, 1f)]
    public float value;

    /// <summary>
    /// 设置进度并立即显示；唯一的调用方（TweenValue 的每一步）传入的 tween 总是 false
    /// </summary>
    public void Set(float value, bool tween)
    {
        this.value = Mathf.Clamp01(value);
        fill.fillAmount = this.value;
    }
}
