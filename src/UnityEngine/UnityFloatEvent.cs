/*
 * A serializable UnityEvent with one float argument, so it can be set up in the Inspector.
 */
using UnityEngine.Events;

namespace UnityEngine
{
    [System.Serializable]
    public class UnityFloatEvent : UnityEvent<float> { }
}
