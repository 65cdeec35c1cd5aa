using UnityEngine;

namespace PrineBex.Tween
{
    /// <summary>
    /// 整数补间，取最近的整数
    /// </summary>
    public class IntTweener : EgoTweener<int>
    {
        protected override int Evaluate(float factor)
        {
            // RoundToInt sends .5 to the even neighbour: 2.5 gives 2 and 3.5 gives 4.
            return Mathf.RoundToInt(Mathf.LerpUnclamped(startValue, endValue, factor));
        }
    }
}
