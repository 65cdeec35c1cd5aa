namespace PrineBex.Tween
{
    /// <summary>
    /// EgoTweenPro 生成的补间：在 startValue 和 endValue 之间插值，每帧通过 setter 写回
    /// </summary>
    public abstract class EgoTweener<T> : EgoTweener
    {
        internal T startValue;
        internal T endValue;
        internal DOSetter<T> setter;

        protected override void OnUpdate(float factor)
        {
            setter(Evaluate(factor));
        }

        protected abstract T Evaluate(float factor);
    }
}
