/*
 * Dimming backdrop whose CanvasGroup alpha can be set directly or tweened, and whose child Image
 * turns clicks into a CLICK_MODAL event. Depth and SetAsLastSibling reorder it among its siblings,
 * and later siblings draw on top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PrineBex
{
    public class DarkModal : EgoComponent
    {
        public float tweenDuration = 0.5f;
        private CanvasGroup _canvasGroup;
        private Tweener _tweener;
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _canvasGroup = this.GetComponent<CanvasGroup>();
            // This needs a direct child named Image that has an Image component; otherwise the
            // lookup returns null and .gameObject throws.
            UIEventListener.Get(GetComponent<Image>("Image").gameObject).onClick += OnClickModal;
        }

        private void OnClickModal(GameObject go, PointerEventData eventData)
        {
            DispatchEvent("CLICK_MODAL");
        }

        public void SetAsLastSibling()
        {
            if (transform is RectTransform)
            {
                (transform as RectTransform).SetAsLastSibling();
            }
        }

        public void SetAlpha(float alpha)
        {
            _canvasGroup.alpha = alpha;
        }
        public void SetAlpha(float alpha, float duration, TweenCallback onComplete)
        {
            // Killing the previous tween stops two fades from fighting over alpha; the killed
            // tween's onComplete is not called.
            _tweener?.Kill();
            _tweener = _canvasGroup.DOFade(alpha, duration).OnComplete(onComplete);
        }
        public int Depth
        {
            get
            {
                if (transform is RectTransform)
                {
                    return  (transform as RectTransform).GetSiblingIndex();
                }
                return 0;
            }
            set
            {
                if (transform is RectTransform)
                {
                    (transform as RectTransform).SetSiblingIndex(value);
                }
            }
        }
    }
}
