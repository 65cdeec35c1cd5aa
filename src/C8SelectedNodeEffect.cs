/*
 * Builds the tile selection effect from a scale tween and an alpha tween that are added when the
 * effect is readied. By default it shrinks from 1.3 times to normal size while fading in from 0 to
 * 1.
 */
using PrineBex;
using Sirenix.OdinInspector;
using UnityEngine;

public class C8SelectedNodeEffect : PrineBex.BaseEffect
{
    [Space] public Vector3 fromScale = Vector3.one * 1.3f;

    [Space] public Vector3 toScale = Vector3.one;

    public float alphaFrom = 0;
    public float alphaTo = 1;

    protected override void OnReadyAwake()
    {
        base.OnReadyAwake();
        var tweenScale = this.AddEffect<TweenScale>();
        tweenScale.from = fromScale;
        tweenScale.to = toScale;

        var tweenAlpha = this.AddEffect<TweenAlpha>();
        tweenAlpha.from = alphaFrom;
        tweenAlpha.to = alphaTo;
    }
}
