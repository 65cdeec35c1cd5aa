/*
 * A serializable UnityEvent that carries two Vector3 values, for Inspector wiring.
 */
using UnityEngine.Events;
using UnityEngine;

namespace UnityEngine
{
    [System.Serializable]
    public class UnityChangePositionEvent : UnityEvent<Vector3, Vector3> { }
}
