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
    public float tweenDuration = 0.3f;

    /// <summary>
    /// 设置进度，tween 为 true 时在 tweenDuration 内过渡过去
    /// </summary>
    public void Set(float value, bool tween)
    {
        if (tween)
        {
            this.TweenValue(tweenDuration, this.value, value);
            return;
        }
        this.value = Mathf.Clamp01(value);
        fill.fillAmount = this.value;
    }
}
