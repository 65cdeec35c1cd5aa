// Stand-in for Unity's asset types: text assets, scriptable objects, and blank placeholders for art (textures, sprites, clips, fonts, materials).
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Cloner.CreateInstance(type);
            so.name = type.Name;
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
            return so;
        }
    }

    /// <summary>Base of the art assets: blank placeholders that carry only a name and their sizes.</summary>
    public abstract class Placeholder : Object { }

    public class Texture : Placeholder
    {
        public int width = 1;
        public int height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D() : this(1, 1) { }
    }

    public class Sprite : Placeholder
    {
        public Texture2D texture = new Texture2D();
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
    }

    public class AudioClip : Placeholder
    {
        public float length = 1f;
        public bool UnloadAudioData() => true;
        public bool LoadAudioData() => true;
    }

    public class Font : Placeholder { }

    public class Shader : Placeholder
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Placeholder
    {
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; }
    }
}
