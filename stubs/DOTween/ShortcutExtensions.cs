// Stand-in for DOTween's Transform shortcuts (move, rotate, scale, punch, shake) and DOKill on a component.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenShortcuts
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return e => target.localPosition = Vector3.LerpUnclamped(from, endValue, e);
            });

        // Takes the shortest way round to the rotation given by the euler angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                Quaternion to = Quaternion.Euler(endValue);
                return e => target.localRotation = Quaternion.SlerpUnclamped(from, to, e);
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e => target.localScale = Vector3.LerpUnclamped(from, endValue, e);
            });

        // The scale swings out by punch and back, vibrato + 1 half-swings fading to rest at the start scale;
        // swings below the start are scaled by elasticity (0..1).
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
            => new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t =>
                {
                    float swing = Mathf.Sin(Mathf.PI * (Mathf.Max(0, vibrato) + 1) * t) * (1f - t);
                    if (swing < 0f) swing *= Mathf.Clamp01(elasticity);
                    target.localScale = from + punch * swing;
                };
            }, false);

        // Visits vibrato random points around the start (each up to strength away, fading out, turning back by
        // 180 degrees give or take randomness), then returns to the start position.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
            => new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                int shakes = Mathf.Max(1, vibrato);
                var path = new Vector3[shakes + 2];
                path[0] = from;
                path[shakes + 1] = from;
                float angle = Random.Range(0f, 360f);
                for (int i = 1; i <= shakes; i++)
                {
                    if (i > 1) angle += 180f + Random.Range(-randomness, randomness);
                    float fade = 1f - (i - 1) / (float)shakes;
                    float rad = angle * Mathf.Deg2Rad;
                    var offset = new Vector3(Mathf.Cos(rad) * strength.x, Mathf.Sin(rad) * strength.y, Random.Range(-1f, 1f) * strength.z);
                    path[i] = from + offset * fade;
                }
                return t =>
                {
                    float p = Mathf.Clamp01(t) * (path.Length - 1);
                    int i = Mathf.Min((int)p, path.Length - 2);
                    target.localPosition = Vector3.LerpUnclamped(path[i], path[i + 1], p - i);
                };
            }, false);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
