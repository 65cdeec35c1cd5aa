// Stand-in for Unity's message dispatch: finds message methods of any access level, inherited ones too, once per type.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> s_Cache = new ConcurrentDictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            return s_Cache.GetOrAdd((type, name), key =>
            {
                for (var t = key.Item1; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == key.Item2 && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) return m;
                    }
                }
                return null;
            });
        }

        internal static object Call(object target, string name, object value = null)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            return Invoke(target, m, value);
        }

        static object Invoke(object target, MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            try
            {
                return ps.Length == 0 ? m.Invoke(target, null) : m.Invoke(target, new[] { value });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in System.Linq.Enumerable.ToArray(go.LiveComponents))
            {
                if (!(c is MonoBehaviour)) continue;
                var m = Find(c.GetType(), name);
                if (m == null) continue;
                received = true;
                Engine.Guard(c, () => Invoke(c, m, value));
            }
            return received;
        }
    }
}
