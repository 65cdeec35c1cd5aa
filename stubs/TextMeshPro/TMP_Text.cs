// Stand-in for TextMeshPro's text components: TMP_Text holds text, font asset, style and spacing without drawing; TextMeshProUGUI sits in UI, TextMeshPro in the world.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1 }

    // A font asset is a placeholder that carries only its name.
    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] TMP_FontAsset m_Font;
        [SerializeField] FontStyles m_FontStyle = FontStyles.Normal;
        [SerializeField] float m_CharacterSpacing;

        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public TMP_FontAsset font { get => m_Font; set => m_Font = value; }
        public FontStyles fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
        public float characterSpacing { get => m_CharacterSpacing; set => m_CharacterSpacing = value; }

        public bool isUsingBold => (m_FontStyle & FontStyles.Bold) != 0;

        // The colour's alpha.
        public float alpha
        {
            get => color.a;
            set
            {
                var c = color;
                c.a = value;
                color = c;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
        // Nothing is drawn, so there is no font material to rebuild.
        public void UpdateFontAsset() { }
    }

    public class TextMeshPro : TMP_Text { }
}
