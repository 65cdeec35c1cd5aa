/*
 * Each handler calls one PrineBex extension with the inspector settings: a local move with a
 * finish callback and separate x and y scale tweens, generic EgoTweenPro.To tweens driven by
 * setter lambdas, shake and punch on position, rotation and scale, and Bezier paths through four
 * anchor transforms. All ten buttons get their listeners in Start. The nested serializable classes
 * group per-effect settings so they can be edited in the inspector.
 */
using UnityEngine;
using PrineBex;
using PrineBex.Tween;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A showcase for the PrineBex tween extensions. Each button starts one kind of tween on the scene
/// objects.
/// </summary>
public class TweenTest : MonoBehaviour
{
    public EaseMethod easeType = EaseMethod.linear;
    public Vector3 fromPos = Vector3.zero;
    public Vector3 toPos = Vector3.one;
    public Button startButton;
    public Button customButton;
    public Button shakeButton_pos;
    public Button shakeButton_rot;
    public Button shakeButton_scale;
    public Button punchButton_pos;
    public Button punchButton_rot;
    public Button punchButton_scale;
    public Button bezierButton_position;
    public Button bezierButton_localPosition;
    public GameObject spaceship;
    public SpriteRenderer spaceRender;
    public Transform spaceship3;

    public ShakeParam shakePosPara;
    public ShakeParam shakeRotPara;
    public ShakeParam shakeScalePara;

    public PunchParam punchPosParam;
    public PunchParam punchRotParam;
    public PunchParam punchScaleParam;

    public BezierParam bezierPosParam;
    public BezierParam bezierLocalPosParam;


    private void Start()
    {
        startButton.onClick.AddListener(OnClick);
        customButton.onClick.AddListener(OnCustomClick);
        shakeButton_pos.onClick.AddListener(OnShakePosClick);
        shakeButton_rot.onClick.AddListener(OnShakeRotClick);
        shakeButton_scale.onClick.AddListener(OnShakeScaleClick);
        punchButton_pos.onClick.AddListener(OnPunchPosClick);
        punchButton_rot.onClick.AddListener(OnPunchRotClick);
        punchButton_scale.onClick.AddListener(OnPunchScaleClick);
        bezierButton_position.onClick.AddListener(OnBezierPosClick);
        bezierButton_localPosition.onClick.AddListener(OnBezierLocalPosClick);
    }

    private void OnClick()
    {
        // The move runs for 1 second from fromPos to toPos with the inspector ease and logs
        // through OnCompleteHandle when it ends.
        var tween = spaceship.transform.TweenLocalMove(1f, fromPos, toPos);
        tween.easeMethod = easeType;

        tween.SetOnFinished(OnCompleteHandle);

        // Using the same (duration, from, to) argument order as the move, each axis gets its own
        // tween from its current scale to 2 with a different ease.
        var scaleTweenX = spaceship.transform.TweenScaleX(1f, spaceship.transform.localScale.x, 2);
        var scaleTweenY = spaceship.transform.TweenScaleY(1f, spaceship.transform.localScale.y, 2);
        scaleTweenX.easeMethod = EaseMethod.easeOutBack;
        scaleTweenY.easeMethod = EaseMethod.easeInOutBack;
    }

    private void OnCustomClick()
    {
        // To interpolates a value over 1 second and hands each step to the lambda, which applies
        // it to the sprite; the two tweens pass different TweenClassType values.
        var customScaleTween = EgoTweenPro.To<Vector3>(spaceRender.gameObject, 1, Vector3.zero, Vector3.one, (value) =>
        {
            spaceRender.transform.localScale = value;
        }, TweenClassType.customValue);

        var customColorTween = EgoTweenPro.To<Color>(spaceRender.gameObject, 1, Color.white, Color.yellow, (value) =>
        {
            spaceRender.color = value;
        }, TweenClassType.customValue2);
        customScaleTween.easeMethod = EaseMethod.spring;
        customColorTween.easeMethod = EaseMethod.linear;
    }

    private void OnShakePosClick()
    {
        // The current local position is passed as the start value, so the shake is centred
        // wherever the ship is at click time.
        spaceship3.TweenShakePosition(shakePosPara.duration, spaceship3.localPosition, shakePosPara.strength, shakePosPara.vibrato, shakePosPara.randomness, false, true);
    }

    private void OnShakeRotClick()
    {
        spaceship3.TweenShakeRotation(shakeRotPara.duration, spaceship3.localEulerAngles, shakeRotPara.strength, shakeRotPara.vibrato, shakeRotPara.randomness, true);
    }

    private void OnShakeScaleClick()
    {
        spaceship3.TweenShakeScale(shakeScalePara.duration, spaceship3.localScale, shakeScalePara.strength, shakeScalePara.vibrato, shakeScalePara.randomness, false, true);
    }

    private void OnPunchPosClick()
    {
        // Punch tweens take a direction vector instead of a strength and also start from the
        // current local value.
        spaceship3.TweenPunchPosition(punchPosParam.duration, spaceship3.localPosition, punchPosParam.direction, punchPosParam.vibrato, punchPosParam.elasticity, false);
    }

    private void OnPunchRotClick()
    {
        spaceship3.TweenPunchRotation(punchRotParam.duration, spaceship3.localEulerAngles, punchRotParam.direction, punchRotParam.vibrato, punchRotParam.elasticity);
    }

    private void OnPunchScaleClick()
    {
        spaceship3.TweenPunchScale(punchScaleParam.duration, spaceship3.localScale, punchScaleParam.direction, punchScaleParam.vibrato, punchScaleParam.elasticity);
    }

    private void OnBezierPosClick()
    {
        // The anchors' world positions are read at click time, so moving an anchor changes the
        // next path; the returned tween then gets the configured ease.
        bezierPosParam.target.TweenBezierPosition(bezierPosParam.duration, bezierPosParam.startAnchor.position, bezierPosParam.middle1Anchor.position,bezierPosParam.middle2Anchor.position,bezierPosParam.endAnchor.position).SetEasyType(bezierPosParam.easeMethod);
    }

    private void OnBezierLocalPosClick()
    {
        // Local positions only line up with the target's localPosition when the anchors share the
        // target's parent.
        bezierLocalPosParam.target.TweenBezierLocalPosition(bezierLocalPosParam.duration, bezierLocalPosParam.startAnchor.localPosition, bezierLocalPosParam.middle1Anchor.localPosition, bezierLocalPosParam.middle2Anchor.localPosition, bezierLocalPosParam.endAnchor.localPosition).SetEasyType(bezierLocalPosParam.easeMethod);
    }

    private void OnCompleteHandle()
    {
        Debug.Log("OnComplete!");
    }



    [System.Serializable]
    public class ShakeParam
    {
        public Vector3 strength = new Vector3(1, 1, 1);
        public float duration = 1;
        public int vibrato = 10;
        public float randomness = 90;
    }

    [System.Serializable]
    public class PunchParam
    {
        public Vector3 direction;
        public float duration = 1;
        public int vibrato = 10;
        public float elasticity = 1;
    }

    [System.Serializable]
    public class BezierParam
    {
        public Transform target;
        public Transform startAnchor;
        public Transform middle1Anchor;
        public Transform middle2Anchor;
        public Transform endAnchor;
        /// <summary>
        /// Has no initializer, so it is 0 unless set in the inspector.
        /// </summary>
        public float duration;
        public EaseMethod easeMethod = EaseMethod.linear;
    }
}
