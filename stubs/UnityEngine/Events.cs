// Stand-in for Unity's UnityEngine.Events: delegates and listener lists invoked in the order added, after the calls a prefab saved.
using System;
using System.Collections.Generic;
using System.Reflection;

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

    // A call saved with the event in a prefab: a public method with no parameters on a target object.
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;

        internal void Invoke()
        {
            if (m_Target == null) return;
            var method = m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null)
                         ?? throw new InvalidOperationException($"{m_Target.GetType().Name} has no public method {m_MethodName}()");
            method.Invoke(m_Target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke()
        {
            foreach (PersistentCall c in m_PersistentCalls) c.Invoke();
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
