/*
 * Sizes an orthographic camera from the design resolution in Visitor.Settings: UpdateAdapt chooses
 * the landscape or portrait rule, inverting the orientation flag when EgoUtils.IsFullDisplay() is
 * true, and both rules store the size they set for OriginalOrthographicSize.
 */
using UnityEngine;
using PrineBex;

public class CameraAdaption : EgoComponent
{
    UnityEngine.Camera _camera;
    private float _originalOrthographicSize;

    protected override void OnInitialize()
    {
        base.OnInitialize();
        _camera = GetComponent<UnityEngine.Camera>();
        UpdateAdapt();
    }

    public void UpdateAdapt()
    {
        bool isLandscape = Visitor.Settings.isLandscape;
        if (EgoUtils.IsFullDisplay())
        {
            //全面屏转屏
            isLandscape = !isLandscape;
        }
        if (isLandscape)
        {
            AdaptByLandscape();
        }
        else
        {
            AdaptByPortrait();
        }
    }

    void AdaptByLandscape()
    {
        var height = (float)Screen.height;
        var width = (float)Screen.width;
        float designWidth = 0;

        float ration = width * 1f / height;
        // Dividing half the design width by the aspect ratio keeps the visible width at
        // designWidth * 0.01 units: designWidth 1920 on a 1920x1080 screen gives 1920 / 3.56 =
        // 540, so the size is 5.4.
        designWidth = Visitor.Settings.designWidth / (2 * ration);

        _camera.orthographicSize = designWidth * 0.01f;
        _originalOrthographicSize = _camera.orthographicSize;
    }

    void AdaptByPortrait()
    {
        // Portrait fixes the visible height instead, so designHeight 1080 gives a size of 5.4 on
        // any screen.
        _camera.orthographicSize = (Visitor.Settings.designHeight / 2f) * 0.01f;
        _originalOrthographicSize = _camera.orthographicSize;
    }

    public float OriginalOrthographicSize => _originalOrthographicSize;
    public UnityEngine.Camera Camera => _camera;
}
