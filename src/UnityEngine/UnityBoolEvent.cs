/*
 * A serializable UnityEvent with one bool argument, so it can be set up in the Inspector.
 */
using UnityEngine.Events;

namespace UnityEngine
{
    [System.Serializable]
    public class UnityBoolEvent : UnityEvent<bool> { }
}
