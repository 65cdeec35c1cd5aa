using System;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 物体自身的效果基类：子类在 OnReadyAwake 中用 AddEffect 添加补间，Play 正放或倒放，全部播完后触发 On_FinishedHandle
    /// </summary>
    public class BaseEffect : BaseObject
    {
        public event Action On_FinishedHandle;

        private EgoPlayTween _playTween;

        protected override void OnReadyAwake()
        {
            base.OnReadyAwake();
            // The player must exist before subclasses add effects, since AddEffect puts each
            // tweener in its group.
            _playTween = gameObject.GetOrAddComponent<EgoPlayTween>();
            // A finished effect starts again from the start of the asked direction.
            _playTween.onActivation = EgoPlayTween.ResetOnPlay.RestartIfNotPlaying;
            _playTween.AddOnFinished(OnEffectFinished);
        }

        /// <summary>
        /// 在自身物体上添加补间（同类型共用一个组件）
        /// </summary>
        protected T AddEffect<T>() where T : EgoTweener
        {
            var tweener = gameObject.GetOrAddComponent<T>();
            // Stays still until Play.
            tweener.enabled = false;
            tweener.tweenGroup = _playTween.tweenGroup;
            return tweener;
        }

        public void Play(bool forward)
        {
            _playTween.Play(forward);
        }

        private void OnEffectFinished()
        {
            On_FinishedHandle?.Invoke();
        }
    }
}
