// Stand-in for Unity's player loop: the one static entry that advances a frame and runs the life cycle of every behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances game time by exactly this amount. In Unity the frame time follows the
        /// real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal sealed class InvokeEntry
        {
            public readonly string Method;
            public readonly float Due;
            public InvokeEntry(string method, float due) { Method = method; Due = due; }
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float due)> s_Destroy = new List<(Object, float)>();
        static bool s_Initialized;

        /// <summary>Raised once a frame after the behaviours' Update, for the stand-ins' own systems (tweens, audio).</summary>
        public static event Action FrameUpdate;

        /// <summary>Raised by Reset, for the stand-ins' own systems to forget the old run.</summary>
        internal static event Action Resetting;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go) => s_Objects.Add(go);

        internal static IEnumerable<GameObject> RootObjects()
            => s_Objects.Where(g => !g.m_Destroyed && g.transform.parent == null).ToArray();

        internal static IEnumerable<Object> SceneObjects(Type type, bool includeInactive)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.IsAssetOrDead) continue;
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.LiveComponents.ToArray())
                {
                    if (!type.IsInstanceOfType(c)) continue;
                    if (!includeInactive && c is Behaviour b && !b.enabled) continue;
                    yield return c;
                }
            }
        }

        /// <summary>The types of the engine and of the loaded code written against it.</summary>
        internal static IEnumerable<Type> CodeTypes()
        {
            var engine = typeof(Engine).Assembly;
            string name = engine.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && (a == engine || a.GetReferencedAssemblies().Any(r => r.Name == name)))
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
                });
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods once, as the player does at start.</summary>
        static void Initialize()
        {
            if (s_Initialized) return;
            s_Initialized = true;
            foreach (var m in CodeTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                // Every such method runs on the first Step in reflection order, whatever load type
                // its attribute names. Unity runs each one at the stage its load type selects.
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null && m.GetParameters().Length == 0)
                    m.Invoke(null, null);
            }
        }

        /// <summary>Advances one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, then pending destruction.</summary>
        public static void Step()
        {
            Initialize();
            Time.Advance(FrameTime);
            RunStarts();
            Systems.BeginFrame();
            while (Time.ConsumeFixedStep()) ForEachBehaviour(b => Messages.Call(b, "FixedUpdate"));
            ForEachBehaviour(b => { if (b.m_Started) Messages.Call(b, "Update"); });
            RunInvokes();
            ForEachCoroutine(Coroutine.Phase.Update);
            SceneManagement.SceneManager.Advance();
            FrameUpdate?.Invoke();
            ForEachBehaviour(b => { if (b.m_Started) Messages.Call(b, "LateUpdate"); });
            ForEachCoroutine(Coroutine.Phase.EndOfFrame);
            ProcessDestroy();
        }

        /// <summary>Advances the given number of frames, or until Application.Quit.</summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Forgets every object (no OnDisable or OnDestroy runs) and clears the loop's state, as a new run of the player starts.</summary>
        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (var go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Destroy.Clear();
            FrameUpdate = null;
            QuitRequested = false;
            s_Initialized = false;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
        }

        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (var b in s_Behaviours.ToArray())
            {
                if (b.isActiveAndEnabled) Guard(b, () => action(b));
            }
        }

        internal static void Guard(Object context, Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) when (e.InnerException != null) { Debug.LogException(e.InnerException, context); }
            catch (Exception e) { Debug.LogException(e, context); }
        }

        static void RunStarts()
        {
            foreach (var b in s_Behaviours.ToArray())
            {
                if (b.m_Started || !b.isActiveAndEnabled) continue;
                b.m_Started = true;
                Guard(b, () =>
                {
                    var result = Messages.Call(b, "Start");
                    if (result is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
                });
            }
        }

        static void RunInvokes()
        {
            foreach (var b in s_Behaviours.ToArray())
            {
                if (b.m_Destroyed || b.m_Invokes.Count == 0) continue;
                foreach (var entry in b.m_Invokes.ToArray())
                {
                    if (entry.Due > Time.time + 1e-5f || !b.m_Invokes.Contains(entry)) continue;
                    b.m_Invokes.Remove(entry);
                    if (b.gameObject.activeInHierarchy) Guard(b, () => Messages.Call(b, entry.Method));
                }
            }
        }

        static void ForEachCoroutine(Coroutine.Phase phase)
        {
            foreach (var b in s_Behaviours.ToArray())
            {
                if (b.m_Coroutines.Count == 0) continue;
                foreach (var co in b.m_Coroutines.ToArray()) co.Advance(phase, false);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.IsAssetOrDead) return;
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Guard(mb, () => Messages.Call(mb, "Awake"));
                }
                if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy && !mb.m_Enabling)
                {
                    mb.m_Enabling = true;
                    Guard(mb, () => Messages.Call(mb, "OnEnable"));
                }
            }
            else if (c is Behaviour b && b.enabled)
            {
                Messages.Call(b, "OnEnable");
            }
        }

        static void Deactivate(Component c, bool disabling = false)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.m_Enabling) return;
                mb.m_Enabling = false;
                Guard(mb, () => Messages.Call(mb, "OnDisable"));
            }
            else if (c is Behaviour b && (b.enabled || disabling))
            {
                Messages.Call(b, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Activate(b); else Deactivate(b, true);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var c in go.LiveComponents.ToArray())
            {
                if (active) Activate(c);
                else
                {
                    Deactivate(c);
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.m_ActiveSelf && !child.gameObject.m_Destroyed) ActiveChanged(child.gameObject, active);
            }
        }

        /// <summary>Brings a freshly made hierarchy (an instantiated clone) to life: Awake and OnEnable where it is active.</summary>
        internal static void Awaken(GameObject go)
        {
            Register(go);
            foreach (var c in go.m_Components) if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            foreach (Transform child in go.transform) Awaken(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (s_Destroy.Any(d => ReferenceEquals(d.obj, obj))) return;
            s_Destroy.Add((obj, Time.time + delay));
        }

        static void ProcessDestroy()
        {
            var due = s_Destroy.Where(d => d.due <= Time.time + 1e-5f).ToArray();
            foreach (var d in due)
            {
                s_Destroy.Remove(d);
                DestroyNow(d.obj);
            }
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go, true);
                    break;
                case Transform t:
                    DestroyGameObject(t.gameObject, true);
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject?.RemoveComponent(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    Messages.Call(obj, "OnDestroy");
                    break;
            }
        }

        static void DestroyGameObject(GameObject go, bool detach)
        {
            if (go.m_Destroyed) return;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            foreach (Transform child in go.transform) DestroyGameObject(child.gameObject, false);
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            go.m_Destroyed = true;
            if (detach && go.transform.m_Parent != null)
            {
                go.transform.m_Parent.m_Children.Remove(go.transform);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c.gameObject != null && c.gameObject.activeInHierarchy) Deactivate(c);
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.m_Invokes.Clear();
                if (mb.m_Awoken) Guard(mb, () => Messages.Call(mb, "OnDestroy"));
            }
            c.m_Destroyed = true;
        }
    }
}
