using DG.Tweening;
using UnityEngine;

public class ShakeItem : BaseObject
{
    #region 设置

    public float shakeDuration = 0.2f;
    public Vector3 shakeStrength = new Vector3(0.5f, 0.3f, 0);
    public int shakeVibrato = 10;
    public float shakeRandomness = 90;

    #endregion

    #region 引用
    public Transform shakeItem;
    #endregion

    private bool isShaking;
    public bool IsShaking
    {
        get { return isShaking; }
    }

    /// <summary>
    /// Resets to the origin and completes running tweens first, so overlapping calls do not drift
    /// the position and an earlier shake's finish callback still runs.
    /// </summary>
    public void Play(System.Action finish = null)
    {
        shakeItem.transform.localPosition = Vector3.zero;
        shakeItem.DOKill(true);
        isShaking = true;
        shakeItem.DOShakePosition(shakeDuration, shakeStrength, shakeVibrato, shakeRandomness)
            .SetAutoKill(true)
            .onComplete += () =>
            {
                isShaking = false;
                finish?.Invoke();
            };
    }
}
