// Stand-in for Unity's serialization as Instantiate uses it: serialized fields are deep-copied and references inside a clone point at the clone.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();
        internal static readonly object Skip = new object();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        /// <summary>The fields Unity would serialize: public or [SerializeField] ones of game types, and every field of the stand-ins' own types that is not [NonSerialized].</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            return s_Fields.GetOrAdd(type, t =>
            {
                var list = new List<FieldInfo>();
                var names = new HashSet<string>();
                for (var c = t; c != null && c != typeof(object); c = c.BaseType)
                {
                    foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        bool serialized = c.Assembly == s_Engine ||
                                          f.IsPublic && !f.IsInitOnly ||
                                          f.GetCustomAttribute<SerializeField>() != null ||
                                          f.GetCustomAttribute<SerializeReference>() != null;
                        if (serialized && names.Add(f.Name)) list.Add(f);
                    }
                }
                return list.ToArray();
            });
        }

        internal static object CreateInstance(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        /// <summary>Fills the serialized fields of a game type that are still null as Unity's serialization does: "" for strings, empty arrays and lists, new instances of [Serializable] classes.</summary>
        internal static void InitSerialized(object target, int depth = 0)
        {
            // Stops at depth 7, short of Unity's serialization depth limit of 10.
            if (depth > 7) return;
            foreach (var f in Fields(target.GetType()))
            {
                if (f.DeclaringType.Assembly == s_Engine || f.GetValue(target) != null) continue;
                var t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = CreateInstance(t);
                else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                         && f.GetCustomAttribute<SerializeReference>() == null && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = CreateInstance(t);
                    InitSerialized(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        internal static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Delegate _: return Skip;
            }
            var type = value.GetType();
            // Every struct is copied whole, unlike Unity, which copies only [Serializable] structs
            // and their serialized fields.
            if (type.IsPrimitive || type.IsEnum || type.IsValueType) return value;
            if (depth > 10) return Skip;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Element(array.GetValue(i), map, depth), i);
                return copy;
            }
            // Dictionaries are copied too, unlike Unity, whose serializer skips them, so a clone
            // there keeps what its constructor set.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)CreateInstance(type);
                foreach (DictionaryEntry e in dict) copy[e.Key] = Element(e.Value, map, depth);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)CreateInstance(type);
                foreach (var e in list) copy.Add(Element(e, map, depth));
                return copy;
            }
            if (!type.IsSerializable && type.Assembly != s_Engine) return Skip;
            var result = CreateInstance(type);
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        static object Element(object value, Dictionary<Object, Object> map, int depth)
        {
            var copy = Copy(value, map, depth + 1);
            return copy == Skip ? null : copy;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(source.GetType()))
            {
                var copy = Copy(f.GetValue(source), map, depth);
                if (copy != Skip) f.SetValue(target, copy);
            }
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var asset = (Object)CreateInstance(original.GetType());
                CopyFields(original, asset, null, 0);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            var root = CreateShell(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (!(pair.Key is Component)) continue;
                (pair.Key as ISerializationCallbackReceiver)?.OnBeforeSerialize();
                CopyFields(pair.Key, pair.Value, map, 0);
                (pair.Value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            }
            Transform rt = root.transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                root.m_Scene = parent.root.gameObject.m_Scene;
                if (worldSpace)
                {
                    rt.position = source.transform.position;
                    rt.rotation = source.transform.rotation;
                }
            }
            else
            {
                root.m_Scene = SceneManagement.SceneManager.GetActiveScene();
            }
            Engine.Awaken(root);
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return map[original];
        }

        static GameObject CreateShell(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, false, source.transform is RectTransform)
            {
                tag = source.tag,
                layer = source.layer
            };
            clone.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)CreateInstance(c.GetType());
                clone.AddClonedComponent(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                if (child.gameObject.m_Destroyed) continue;
                var childClone = CreateShell(child.gameObject, map);
                childClone.transform.m_Parent = clone.transform;
                clone.transform.m_Children.Add(childClone.transform);
            }
            return clone;
        }
    }
}
