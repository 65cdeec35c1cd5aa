// Stand-in for Unity's GameObject: components, an active state that cascades to children, tags, layers and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;
        [NonSerialized] internal Scene m_Scene;
        [NonSerialized] Transform m_Transform;

        /// <summary>
        /// Any string is accepted. Unity throws when a tag that is not defined in its tag list is
        /// assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Array.Empty<Type>()) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Scene = SceneManager.GetActiveScene();
            bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
            Engine.Register(this);
            foreach (var t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Scene = SceneManager.GetActiveScene();
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public Scene scene => transform.root.gameObject.m_Scene;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !IsAssetOrDead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAssetOrDead => m_Destroyed || transform.root.gameObject.m_IsAsset;

        void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        internal void ReplaceTransform(Transform t)
        {
            int index = m_Components.IndexOf(m_Transform);
            t.CopyFrom(m_Transform);
            m_Components[index] = t;
            t.m_GameObject = this;
            m_Transform = t;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.ActiveChanged(this, after);
        }

        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false. Unity reports
        /// an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) ReplaceTransform(new RectTransform());
                return m_Transform;
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Cloner.InitSerialized(c);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        internal void AddClonedComponent(Component c) => Attach(c);

        internal void RemoveComponent(Component c) => m_Components.Remove(c);

        internal IEnumerable<Component> LiveComponents => m_Components.Where(c => !c.m_Destroyed);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => LiveComponents.FirstOrDefault(type.IsInstanceOfType);

        public Component GetComponent(string type) => LiveComponents.FirstOrDefault(c => c.GetType().Name == type);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => LiveComponents.OfType<T>().ToArray();

        public Component[] GetComponents(Type type) => LiveComponents.Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(this, list, includeInactive);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> list, bool includeInactive)
        {
            bool active = go.IsAssetOrDead ? go.m_ActiveSelf : go.activeInHierarchy;
            if (!includeInactive && !active) return;
            list.AddRange(go.LiveComponents.OfType<T>());
            foreach (Transform child in go.transform) CollectInChildren(child.gameObject, list, includeInactive);
        }

        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy || t.gameObject.IsAssetOrDead) list.AddRange(t.gameObject.LiveComponents.OfType<T>());
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (var t = transform; t != null; t = t.parent) received |= Messages.Send(t.gameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);

        public static GameObject Find(string name)
        {
            foreach (var root in Engine.RootObjects())
            {
                if (!root.activeInHierarchy) continue;
                if (!name.Contains('/'))
                {
                    var found = FindActiveByName(root, name);
                    if (found != null) return found;
                    continue;
                }
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                if (root.name != path.Substring(0, slash)) continue;
                var t = root.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static GameObject FindActiveByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform)
            {
                var found = FindActiveByName(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
