// Stand-in for uGUI's graphics: Graphic and MaskableGraphic (bases for other stand-ins too), Image, RawImage, Text and Outline, holding their values without drawing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultMaterial;

        [SerializeField] Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        static Material DefaultMaterial => s_DefaultMaterial != null ? s_DefaultMaterial
            : s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        // Without a material of its own a graphic uses the shared default one, as in Unity.
        public virtual Material material { get => m_Material != null ? m_Material : DefaultMaterial; set => m_Material = value; }

        // A graphic always sits on a RectTransform; a plain Transform is swapped for one, as RequireComponent would.
        public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform));

        // The nearest active and enabled Canvas at or above the graphic.
        public Canvas canvas
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        // Hit when the screen point lies inside the quad of the world corners (edges included) and no CanvasGroup above blocks raycasts.
        internal bool Raycast(Vector2 screenPoint)
        {
            var corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            bool left = false, right = false;
            for (int i = 0; i < 4; i++)
            {
                Vector3 a = corners[i], b = corners[(i + 1) % 4];
                float cross = (b.x - a.x) * (screenPoint.y - a.y) - (b.y - a.y) * (screenPoint.x - a.x);
                if (cross > 0f) left = true;
                else if (cross < 0f) right = true;
            }
            if (left == right) return false;
            return CanvasGroup.Allow(transform, g => g.blocksRaycasts);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        // Sizes the rect to the sprite's pixel size (its rect, or its whole texture when the rect is empty).
        public void SetNativeSize()
        {
            if (m_Sprite == null) return;
            Vector2 size = m_Sprite.rect.width > 0f && m_Sprite.rect.height > 0f
                ? m_Sprite.rect.size
                : m_Sprite.texture != null ? new Vector2(m_Sprite.texture.width, m_Sprite.texture.height) : Vector2.zero;
            rectTransform.sizeDelta = size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get => m_Texture; set => m_Texture = value; }
        public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] Font m_Font;
        [SerializeField] string m_Text = "";

        public Font font { get => m_Font; set => m_Font = value; }

        // null reads back as an empty string, as in Unity.
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Outline : UIBehaviour
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
        public Vector2 effectDistance { get => m_EffectDistance; set => m_EffectDistance = value; }
    }
}
