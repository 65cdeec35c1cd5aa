/*
 * A tween motion whose group for play comes from the inspector field tweenGroup.
 */
using UnityEngine;

public class TweensMotion : BaseTweenMotion
{
    public int tweenGroup;

    protected override int TweenGroup => tweenGroup;
}
