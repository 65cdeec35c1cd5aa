/*
 * Sets the CanvasScaler's reference resolution from the design size and makes it match width in
 * landscape and height in portrait, swapping the two when EgoUtils.IsFullDisplay() is true, as
 * CameraAdaption flips its orientation.
 */
using UnityEngine;
using UnityEngine.UI;
using PrineBex;

public class CanvasAdaption : EgoComponent
{
    protected override void OnInitialize()
    {
        base.OnInitialize();
        UpdateScale();
    }

    public void UpdateScale()
    {
        var scale = GetComponent<CanvasScaler>();

        scale.referenceResolution = new Vector2(Visitor.Settings.designWidth, Visitor.Settings.designHeight);

        if (EgoUtils.IsFullDisplay())
        {
            //全面屏转屏
            scale.matchWidthOrHeight = Visitor.Settings.isLandscape ? 1f : 0f;
        }
        else
        {
            scale.matchWidthOrHeight = Visitor.Settings.isLandscape ? 0f : 1f;
        }
    }

    public Canvas Canvas => GetComponent<Canvas>();
}
