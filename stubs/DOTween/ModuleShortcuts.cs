// Stand-in for DOTween's module shortcuts: fades of a CanvasGroup's alpha, an AudioSource's volume and a SpriteRenderer's colour alpha.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleShortcuts
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                float from = target.alpha;
                return e => target.alpha = Mathf.LerpUnclamped(from, endValue, e);
            });

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                float from = target.volume;
                return e => target.volume = Mathf.LerpUnclamped(from, endValue, e);
            });

        // Only the alpha is driven; the colour's other channels are read again at each step.
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return e =>
                {
                    Color c = target.color;
                    c.a = Mathf.LerpUnclamped(from, endValue, e);
                    target.color = c;
                };
            });
    }
}
