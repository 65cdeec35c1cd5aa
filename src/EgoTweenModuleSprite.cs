using PrineBex.Tween;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// SpriteRenderer物体扩展
/// </summary>
public static class EgoTweenModuleSprite
{
    /// <summary>
    /// SpriteRenderer tween渐变颜色, EgoTweenPro封装
    /// </summary>
    /// <param name="target">使用目标;Component类型</param>
    /// <param name="duration">持续时间</param>
    /// <param name="fromColor">起始值(这个有效)</param>
    /// <param name="endValue">结束值</param>
    /// <returns></returns>
    public static EgoTweener TweenColor(this SpriteRenderer target, float duration,
                                    Color fromColor, Color endValue)
    {
        // The callback writes the whole colour each time it runs, so colour changes made elsewhere
        // during the tween are overwritten.
        return EgoTweenPro.To(target.gameObject, duration, fromColor, endValue, (value) =>
        {
            target.color = value;
        }, PrineBex.Tween.TweenClassType.color);
    }

    /// <summary>
    /// SpriteRenderer tween渐变颜色, EgoTweenPro封装
    /// </summary>
    /// <param name="target">使用目标;Component类型</param>
    /// <param name="duration">持续时间</param>
    /// <param name="endValue">结束值</param>
    /// <returns></returns>
    public static EgoTweener TweenColor(this SpriteRenderer target, float duration, Color endValue)
    {
        // Starts from the colour the sprite has when this is called, not a fixed value.
        return TweenColor(target, duration, target.color, endValue);
    }

    /// <summary>
    /// SpriteRenderer tween渐变Alpha, EgoTweenPro封装
    /// </summary>
    /// <param name="target">使用目标;Component类型</param>
    /// <param name="duration">持续时间</param>
    /// <param name="endValue">结束值</param>
    /// <returns></returns>
    public static EgoTweener TweenFade(this SpriteRenderer target, float duration, float endValue)
    {
        // The start is the sprite's colour at call time, and endValue is an alpha level rather
        // than a whole colour.
        var res = EgoTweenPro.To(target.gameObject, duration, target.color, endValue, (value) =>
        {
            target.color = value;
        }, PrineBex.Tween.TweenClassType.alpha);            //alpha指定为 alpha动画
        res.plugOptions.alphaOnly = true;                 //指定为只做Alpha通道动画,提高性能

        return res;
    }

    /// <summary>
    /// SpriteRenderer tween渐变Alpha, EgoTweenPro封装
    /// </summary>
    /// <param name="target">使用目标;Component类型</param>
    /// <param name="duration">持续时间</param>
    /// <param name="fromValue">起始值</param>
    /// <param name="endValue">结束值</param>
    /// <returns></returns>
    public static EgoTweener TweenFade(this SpriteRenderer target, float duration, float fromValue, float endValue)
    {
        // Copies the current colour and overrides only alpha, so RGB stays as it is at call time.
        // For example, colour (1, 0.5, 0, 1) with fromValue 0.2 starts at (1, 0.5, 0, 0.2).
        var f = target.color; f.a = fromValue;                          //设置起始值
        var t = f; t.a = endValue;                                      //设置结束值

        var res = EgoTweenPro.To(target.gameObject, duration, f, endValue, (value) =>
        {
            target.color = value;
        }, PrineBex.Tween.TweenClassType.color);
        res.plugOptions.alphaOnly = true;                               //指定为只做Alpha通道动画,提高性能

        return res;
    }
}
