// Stand-in for Unity's asset types: text assets, scriptable objects, and blank placeholders for art (textures, sprites, clips, fonts, materials).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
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
            var so = CreateRaw(type);
            Awaken(so);
            return so;
        }

        internal static ScriptableObject CreateRaw(Type type)
        {
            var so = (ScriptableObject)Cloner.CreateInstance(type);
            Cloner.InitSerialized(so);
            so.name = type.Name;
            return so;
        }

        internal static void Awaken(ScriptableObject so)
        {
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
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
        // "PNG" here is this stand-in's own format, not real PNG: a "T2D1" tag, width, height, then the RGBA bytes.
        static readonly byte[] s_Tag = Encoding.ASCII.GetBytes("T2D1");
        static readonly byte[] s_PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        byte[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D() : this(1, 1) { }

        // There is no renderer: the screen read is blank, so the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// Does nothing here; Unity's Apply uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var data = new byte[12 + width * height * 4];
            s_Tag.CopyTo(data, 0);
            BitConverter.GetBytes(width).CopyTo(data, 4);
            BitConverter.GetBytes(height).CopyTo(data, 8);
            if (m_Pixels != null) Array.Copy(m_Pixels, 0, data, 12, Math.Min(m_Pixels.Length, data.Length - 12));
            return data;
        }

        // Reads what EncodeToPNG wrote; of a real PNG only the size is read, and the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 12) return false;
            if (data.AsSpan(0, 4).SequenceEqual(s_Tag))
            {
                int w = BitConverter.ToInt32(data, 4), h = BitConverter.ToInt32(data, 8);
                if (w < 0 || h < 0 || data.Length != 12 + (long)w * h * 4) return false;
                width = w;
                height = h;
                m_Pixels = data.AsSpan(12).ToArray();
                return true;
            }
            if (data.Length >= 24 && data.AsSpan(0, 8).SequenceEqual(s_PngSignature))
            {
                width = BigEndian(data, 16);
                height = BigEndian(data, 20);
                m_Pixels = null;
                return true;
            }
            return false;
        }

        static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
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
        /// <summary>
        /// Every clip reports one second here, unlike Unity, which gives the clip's real length.
        /// </summary>
        public float length = 1f;
        public bool UnloadAudioData() => true;
    }

    public class Font : Placeholder
    {
        public Material material;
    }

    public class Shader : Placeholder
    {
        /// <summary>
        /// Always gives a new shader of that name, unlike Unity, which returns null when none is
        /// found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Placeholder
    {
        public Shader shader;
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source?.shader;
            if (source != null) m_Floats = new Dictionary<string, float>(source.m_Floats);
        }

        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var value) ? value : 0f;
    }
}
