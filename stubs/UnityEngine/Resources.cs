// Stand-in for Unity's Resources: reads text assets, settings (.asset.json) and prefabs (.prefab.json) from the Resources folder beside the assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".csv", ".txt", ".json", ".bytes", ".xml" };
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        /// <summary>The folder read; src/Resources is copied here by the build.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            if (s_Cache.TryGetValue((path, type), out var cached) && cached) return cached;
            var asset = Read(path, type);
            if (asset != null) s_Cache[(path, type)] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { m_Asset = Load(path, type) };
            SceneManagement.SceneManager.CompleteNextFrame(request);
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Completes at once and frees nothing, so loaded assets stay in the cache, unlike
            // Unity, which unloads assets nothing references.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static Object Read(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            string prefab = file + ".prefab.json";
            if (File.Exists(prefab) && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                var go = Prefabs.Build(JObject.Parse(File.ReadAllText(prefab)), Path.GetFileName(path));
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            string assetFile = file + ".asset.json";
            if (File.Exists(assetFile) && (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object)))
            {
                var json = JObject.Parse(File.ReadAllText(assetFile));
                Type assetType = type;
                if (json["$type"] != null) assetType = Prefabs.FindType((string)json["$type"]);
                if (!type.IsAssignableFrom(assetType) || assetType.IsAbstract) return null;
                var so = ScriptableObject.CreateRaw(assetType);
                so.name = Path.GetFileName(path);
                json.Remove("$type");
                Prefabs.Fill(so, json, null);
                ScriptableObject.Awaken(so);
                return so;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (var ext in s_TextExtensions)
                {
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
                }
            }
            if (typeof(Placeholder).IsAssignableFrom(type))
            {
                string dir = Path.GetDirectoryName(file);
                string baseName = Path.GetFileName(file);
                if (!Directory.Exists(dir)) return null;
                var match = Directory.GetFiles(dir, baseName + ".*").FirstOrDefault();
                if (match == null) return null;
                var art = (Placeholder)Cloner.CreateInstance(type);
                art.name = baseName;
                if (match.EndsWith(".json")) Prefabs.Fill(art, JObject.Parse(File.ReadAllText(match)), null);
                return art;
            }
            return null;
        }
    }

    /// <summary>Builds prefab templates from their JSON and fills fields the way Unity's serialization would.</summary>
    internal static class Prefabs
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(JsonUtility.Settings);

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var found)) return found;
            // Only the engine and the code written against it are searched; of types of one name, the engine's come first.
            var types = Engine.CodeTypes().ToArray();
            found = types.FirstOrDefault(t => t.FullName == name)
                    ?? types.Where(t => t.Name == name).OrderBy(t => t.Namespace != null && t.Namespace.StartsWith("UnityEngine") ? 0 : 1).FirstOrDefault();
            if (found == null) throw new InvalidOperationException($"Unknown type in a resource: {name}");
            return s_Types[name] = found;
        }

        internal static GameObject Build(JObject json, string defaultName)
        {
            var made = new List<(Object target, JObject fields)>();
            var root = Create(json, defaultName, null, made);
            foreach (var (target, fields) in made) Fill(target, fields, root);
            foreach (var (target, _) in made) (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return root;
        }

        static GameObject Create(JObject json, string defaultName, Transform parent, List<(Object, JObject)> made)
        {
            var components = json["components"] as JArray ?? new JArray();
            bool rect = components.Any(c => (string)c["type"] == "RectTransform");
            var go = new GameObject((string)json["name"] ?? defaultName, parent == null, rect);
            go.m_ActiveSelf = (bool?)json["active"] ?? true;
            if (json["tag"] != null) go.tag = (string)json["tag"];
            if (json["layer"] != null) go.layer = (int)json["layer"];
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (JObject c in components)
            {
                Type type = FindType((string)c["type"]);
                Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                if (c["fields"] is JObject fields) made.Add((component, fields));
            }
            if (json["children"] is JArray children)
            {
                foreach (JObject child in children) Create(child, "GameObject", go.transform, made);
            }
            return go;
        }

        internal static void Fill(object target, JObject fields, GameObject root)
        {
            var type = target.GetType();
            foreach (var p in fields.Properties())
            {
                var field = Cloner.Fields(type).FirstOrDefault(f => f.Name == p.Name)
                            ?? Cloner.Fields(type).FirstOrDefault(f => f.Name == "m_" + char.ToUpper(p.Name[0]) + p.Name.Substring(1));
                if (field != null)
                {
                    field.SetValue(target, Convert(p.Value, field.FieldType, root));
                    continue;
                }
                var prop = type.GetProperty(p.Name);
                if (prop == null || !prop.CanWrite) throw new InvalidOperationException($"{type.Name} has no serialized field {p.Name}");
                prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
            }
        }

        static object Convert(JToken token, Type type, GameObject root)
        {
            if (token.Type == JTokenType.Null) return null;
            if (token is JObject obj && obj["ref"] != null && root != null)
            {
                var t = ((string)obj["ref"]).Length == 0 ? root.transform : root.transform.Find((string)obj["ref"]);
                if (t == null) throw new InvalidOperationException($"Prefab {root.name} has no child {(string)obj["ref"]}");
                if (type == typeof(GameObject) || type == typeof(Object) && obj["component"] == null) return t.gameObject;
                if (obj["component"] != null) return t.gameObject.GetComponent(FindType((string)obj["component"]));
                return t.gameObject.GetComponent(type);
            }
            if (token is JObject asset && asset["asset"] != null) return Resources.Load((string)asset["asset"], type);
            if (token is JArray array)
            {
                Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
                if (element != null && (typeof(Object).IsAssignableFrom(element) || element.IsSerializable && !element.IsPrimitive && element != typeof(string)))
                {
                    var items = array.Select(i => Convert(i, element, root)).ToArray();
                    if (type.IsArray)
                    {
                        var result = Array.CreateInstance(element, items.Length);
                        for (int i = 0; i < items.Length; i++) result.SetValue(items[i], i);
                        return result;
                    }
                    var list = (System.Collections.IList)Activator.CreateInstance(type);
                    foreach (var i in items) list.Add(i);
                    return list;
                }
            }
            if (token is JObject nested && !type.IsValueType && type != typeof(string) && !typeof(System.Collections.IDictionary).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type))
            {
                var concrete = nested["$type"] != null ? FindType((string)nested["$type"]) : type;
                nested = (JObject)nested.DeepClone();
                nested.Remove("$type");
                var instance = Cloner.CreateInstance(concrete);
                Cloner.InitSerialized(instance);
                Fill(instance, nested, root);
                return instance;
            }
            return token.ToObject(type, Serializer);
        }
    }
}
