// Stand-in for Unity's UnityEngine.Events: delegates and listener lists invoked in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> calls = new List<Delegate>();
        [NonSerialized] Delegate[] snapshot;

        private protected void AddCall(Delegate call)
        {
            if (call == null) return;
            calls.Add(call);
            snapshot = null;
        }

        // Like Unity, removes every registration of the same target and method.
        private protected void RemoveCall(Delegate call)
        {
            if (call != null && calls.RemoveAll(c => c.Equals(call)) > 0) snapshot = null;
        }

        // A copy taken before calling, so listeners may add or remove listeners while being invoked.
        private protected Delegate[] Calls => snapshot ??= calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke()
        {
            foreach (Delegate c in Calls) ((UnityAction)c)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0)
        {
            foreach (Delegate c in Calls) ((UnityAction<T0>)c)(arg0);
        }
    }

    // Only declared by the game (UnityChangePositionEvent); nothing listens to or raises one.
    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase { }
}
