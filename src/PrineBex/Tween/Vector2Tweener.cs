using UnityEngine;

namespace PrineBex.Tween
{
    public class Vector2Tweener : EgoTweener<Vector2>
    {
        public VectorOptions plugOptions;

        protected override Vector2 Evaluate(float factor)
        {
            // Vector2 widens to Vector3 with z 0, and z is dropped again on return.
            return Vector3Tweener.Evaluate(startValue, endValue, factor, plugOptions);
        }
    }
}
