using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 透明度补间：作用于物体上的 ITweenAlpha、CanvasGroup、Graphic 或 SpriteRenderer（按此顺序找第一个）
/// </summary>
public class TweenAlpha : EgoTweener
{
    [Range(0f, 1f)]
    public float from = 1f;
    [Range(0f, 1f)]
    public float to = 1f;

    private bool mCached;
    private ITweenAlpha mTweenAlpha;
    private CanvasGroup mCanvasGroup;
    private Graphic mGraphic;
    private SpriteRenderer mSpriteRenderer;

    protected override void OnUpdate(float factor)
    {
        // The components are looked up once. Ones added later are never seen.
        if (!mCached)
        {
            mCached = true;
            mTweenAlpha = GetComponent<ITweenAlpha>();
            mCanvasGroup = GetComponent<CanvasGroup>();
            mGraphic = GetComponent<Graphic>();
            mSpriteRenderer = GetComponent<SpriteRenderer>();
        }
        // The factor is not clamped, so an eased overshoot can leave 0~1 despite the Range
        // attributes.
        float alpha = from + (to - from) * factor;
        // Only the first component found in this order gets the alpha.
        if (mTweenAlpha != null)
        {
            mTweenAlpha.Alpha = alpha;
        }
        else if (mCanvasGroup != null)
        {
            mCanvasGroup.alpha = alpha;
        }
        else if (mGraphic != null)
        {
            Color color = mGraphic.color;
            color.a = alpha;
            mGraphic.color = color;
        }
        else if (mSpriteRenderer != null)
        {
            mSpriteRenderer.SetAlpha(alpha);
        }
    }
}
