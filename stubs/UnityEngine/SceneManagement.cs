// Stand-in for Unity's SceneManagement: scenes are not written; loading one unloads what was not kept and makes an empty scene of that name active.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        static int s_Next = 1;
        internal static readonly Scene DontDestroyOnLoad = new Scene("DontDestroyOnLoad");

        readonly int m_Handle;
        public string name { get; }

        internal Scene(string name)
        {
            m_Handle = s_Next++;
            this.name = name;
        }

        public bool IsValid() => m_Handle != 0;

        public GameObject[] GetRootGameObjects()
        {
            var self = this;
            return Engine.RootObjects().Where(g => g.scene == self).ToArray();
        }

        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object obj) => obj is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
    }

    public static class SceneManager
    {
        static readonly List<Scene> s_Loaded = new List<Scene>();
        static readonly List<(AsyncOperation op, Action finish, int frame)> s_Pending = new List<(AsyncOperation, Action, int)>();
        static Scene s_Active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            if (!s_Active.IsValid())
            {
                s_Active = new Scene("Boot");
                s_Loaded.Add(s_Active);
            }
            return s_Active;
        }

        /// <summary>
        /// Loads at once, before this call returns, unlike Unity, where LoadScene takes effect on
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Load(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            s_Pending.Add((op, () => Load(sceneName, mode), Time.frameCount));
            return op;
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var old in s_Loaded.ToArray()) Unload(old);
            }
            s_Loaded.Add(scene);
            if (mode == LoadSceneMode.Single || !s_Active.IsValid()) s_Active = scene;
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(Scene scene)
        {
            if (!s_Loaded.Remove(scene)) return;
            foreach (var go in scene.GetRootGameObjects()) Engine.DestroyNow(go);
        }

        /// <summary>Completes an operation on the next frame, as an asynchronous load does.</summary>
        internal static void CompleteNextFrame(AsyncOperation op) => s_Pending.Add((op, null, Time.frameCount));

        internal static void Advance()
        {
            foreach (var pending in s_Pending.ToArray())
            {
                if (pending.frame >= Time.frameCount) continue;
                if (pending.op.progress < 0.9f)
                {
                    pending.op.m_Progress = 0.9f;
                    if (pending.finish != null) continue;
                }
                if (!pending.op.allowSceneActivation) continue;
                s_Pending.Remove(pending);
                pending.finish?.Invoke();
                pending.op.Complete();
            }
        }

        internal static void Reset()
        {
            s_Loaded.Clear();
            s_Pending.Clear();
            s_Active = default;
            sceneLoaded = null;
        }
    }
}
