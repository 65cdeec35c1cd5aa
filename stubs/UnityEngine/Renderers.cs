// Stand-in for Unity's renderers (sprite, mesh, line, trail) and TextMesh: they keep their drawing settings and materials, but nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only two of Unity's three values; VisibleInsideMask (1) is not defined in this stub.
    /// </summary>
    public enum SpriteMaskInteraction { None = 0, VisibleOutsideMask = 2 }

    public class Renderer : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        [SerializeField] internal string m_SortingLayerName = "Default";
        [SerializeField] internal int m_SortingOrder;
        [SerializeField] internal Material[] m_Materials = Array.Empty<Material>();
        [NonSerialized] bool[] m_Instanced = Array.Empty<bool>();

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value ?? "Default"; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }

        // The first material as it is shared with every other user of it.
        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
                Instanced(0, false);
            }
        }

        // The first material as this renderer's own copy: made on first read, then kept in place of the shared one.
        public Material material => Instance(0);

        public Material[] materials
        {
            get
            {
                var result = new Material[m_Materials.Length];
                for (int i = 0; i < result.Length; i++) result[i] = Instance(i);
                return result;
            }
            set
            {
                m_Materials = (Material[])(value ?? Array.Empty<Material>()).Clone();
                m_Instanced = new bool[m_Materials.Length];
            }
        }

        Material Instance(int index)
        {
            if (index >= m_Materials.Length || m_Materials[index] == null) return null;
            if (index < m_Instanced.Length && m_Instanced[index]) return m_Materials[index];
            var copy = new Material(m_Materials[index]) { name = m_Materials[index].name + " (Instance)" };
            m_Materials[index] = copy;
            Instanced(index, true);
            return copy;
        }

        void Instanced(int index, bool value)
        {
            if (m_Instanced.Length < m_Materials.Length) Array.Resize(ref m_Instanced, m_Materials.Length);
            m_Instanced[index] = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        static Material s_Default;

        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal Color m_Color = Color.white;

        // Like Unity, a new sprite renderer draws with the shared default sprite material.
        public SpriteRenderer()
        {
            if (s_Default == null) s_Default = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
            m_Materials = new[] { s_Default };
        }

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [SerializeField] internal Color m_StartColor = Color.white;
        [SerializeField] internal Color m_EndColor = Color.white;

        public Color startColor { get => m_StartColor; set => m_StartColor = value; }
        public Color endColor { get => m_EndColor; set => m_EndColor = value; }
    }

    public class TrailRenderer : Renderer
    {
        [SerializeField] internal float m_StartWidth = 1f;
        [SerializeField] internal float m_EndWidth = 1f;
        [SerializeField] internal float m_Time = 5f;

        public float startWidth { get => m_StartWidth; set => m_StartWidth = value; }
        public float endWidth { get => m_EndWidth; set => m_EndWidth = value; }
        public float time { get => m_Time; set => m_Time = value; }
    }

    public class TextMesh : Component
    {
        [SerializeField] internal string m_Text = "";
        [SerializeField] internal Font m_Font;

        public string text { get => m_Text; set => m_Text = value; }
        public Font font { get => m_Font; set => m_Font = value; }
    }
}
