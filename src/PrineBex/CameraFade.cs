/*
 * Drives a full-screen mask's CanvasGroup alpha with DOTween to fade the game view. FadeIn shows
 * the mask, tweens alpha to 0 and hides the mask when the tween ends; FadeOut shows it, tweens
 * alpha to 1 and leaves it visible. Each fade replaces the stored completion callback and kills
 * any running tween first, so only the latest fade reports completion. _isShow records the state
 * the mask ends in, and EffectComplete reads it to decide whether to hide.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 游戏相机淡入淡出遮罩(全屏遮罩)
    /// </summary>
    public class CameraFade : EgoComponent
    {

        #region 成员变量
        private Action _completeHandle;
        private bool _isShow = false;
        private bool _isBusy = false;

        private CanvasGroup _canvasGroup;
        #endregion

        #region 构造函数
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _canvasGroup = this.GetComponent<CanvasGroup>();
            // This runs inside SetAsset before initialization finishes, so the call is cached and
            // applied when creation completes, and the mask starts hidden.
            SetActive(false);
        }
        #endregion
        #region 成员方法

        public void FadeIn(float time = 0.5f)
        {
            FadeIn(time, null);
        }
        public void FadeIn(float time, Action complete)
        {
            // _isShow holds the end state, false here, so EffectComplete hides the mask once alpha
            // reaches 0.
            _isShow = false;
            ShowTarget(true);
            _completeHandle = complete;
            PlayEffect(time, true);

        }
        public void FadeOut(float time = 0.5f)
        {
            FadeOut(time, null);
        }
        public void FadeOut(float time, Action complete)
        {
            _isShow = true;
            ShowTarget(true);
            _completeHandle = complete;
            PlayEffect(time, false);
        }

        [Obsolete("该接口废弃了，请改用FadeIn接口")]
        public void DarkToLight(float time = 0.5f)
        {
            FadeIn(time, null);
        }
        [Obsolete("该接口废弃了，请改用FadeIn接口")]
        public void DarkToLight(float time, Action complete)
        {
            FadeIn(time, complete);
        }

        [Obsolete("该接口废弃了，请改用FadeOut接口")]
        public void LightToDark(float time = 0.5f)
        {
            FadeOut(time, null);
        }
        [Obsolete("该接口废弃了，请改用FadeOut接口")]
        public void LightToDark(float time, Action complete)
        {
            FadeOut(time, complete);
        }

        public void StopEffect()
        {
            if (!IsBusy)
            {
                return;
            }
            _isBusy = false;
            // DOKill(false) stops the tween without completing it, so neither EffectComplete nor
            // the stored callback runs, and the mask keeps its current alpha and visibility.
            _canvasGroup.DOKill(false);
        }

        private void PlayEffect(float time, bool forward)
        {
            _isBusy = true;
            _canvasGroup.DOKill(false);
            // forward true targets alpha 0 (clear) and false targets 1 (opaque); the DOKill above
            // stops an unfinished fade from calling EffectComplete late.
            _canvasGroup.DOFade(forward ? 0 : 1, time).OnComplete(EffectComplete);
        }

        private void ShowTarget(bool show)
        {
            SetActive(show);
        }

        public void EffectComplete()
        {
            _isBusy = false;
            if (!_isShow)
            {
                ShowTarget(false);
            }
            if (_completeHandle != null)
            {
                _completeHandle();
            }
        }

        #endregion

        #region 属性区域
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
        }

        public bool IsShow
        {
            get
            {
                return _isShow;
            }
        }

        #endregion
    }
}
