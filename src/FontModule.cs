/*
 * Maps each LanguageId to a FontData from FontSettings and applies the matching font and style to
 * uGUI Text, TextMeshPro and TextMesh labels. A lazily created singleton builds the map once in
 * its constructor. Lookups for unmapped languages fall back to the default font data. The
 * VerifyFont methods use the static instance, so they return early until Instance has been read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;
using System.Globalization;


public class FontModule
{

    private static FontModule instance;
    public static FontModule Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FontModule();
            }
            return instance;
        }
    }

    private Dictionary<LanguageId, FontData> fontDatas = new Dictionary<LanguageId, FontData>();
    public FontModule()
    {
        InitFontData();
    }

    void InitFontData()
    {
        // The array length is read once into i. For duplicate language entries the first one is
        // kept and an error is logged.
        for (int i = FontSettings.Instance.otherFontDatas.Length, j = 0; j < i; j++)
        {
            FontData fontData = FontSettings.Instance.otherFontDatas[j];
            if (!fontDatas.ContainsKey(fontData.languageId))
            {
                fontDatas.Add(fontData.languageId, fontData);
            }
            else
            {
                Debug.LogError("Font重复!");
            }
        }
    }

    public void VerifyFont(Text label, LanguageId languageId)
    {
        if (instance == null)
            return;

        Font font = instance.GetFontByLanguage(languageId);

        if (font == null)
            return;

        // Assigns only on change, so repeated calls leave an already correct label untouched.
        if (label.font != font)
            label.font = font;
    }

    public void VerifyFont(TMP_Text label, LabelTextFontType labelTextFontType, LanguageId languageId)
    {
        if (instance == null)
            return;

        FontData fontData = instance.GetFontData(languageId);
        if (fontData == null)
            return;

        var font = fontData.GetFont(labelTextFontType);
        if (font != null && label.font != font)
            label.font = font;

        var characterSpacing = fontData.GetCharacter(labelTextFontType);
        if (label.characterSpacing != characterSpacing)
            label.characterSpacing = characterSpacing;

        bool isBold = fontData.GetBold(labelTextFontType);
        if (label.isUsingBold != isBold)
        {
            // Only the Bold flag is set or cleared, and other style flags such as Italic are kept.
            if (isBold)
            {
                label.fontStyle |= FontStyles.Bold;
            }
            else
            {
                label.fontStyle &= ~FontStyles.Bold;
            }
        }
       
        // 对标题字体进行美化
        if (languageId == LanguageId.English && labelTextFontType == LabelTextFontType.Title)
        {
            // Rewrites the text on every call, for example "hello world" becomes "Hello World",
            // while words already in capitals are left as they are.
            if (!string.IsNullOrEmpty(label.text))
                label.text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(label.text);
        }
        
    }

    public void VerifyFont(TextMesh label, LanguageId languageId)
    {
        if (instance == null)
            return;

        Font font = instance.GetFontByLanguage(languageId);

        if (font == null)
            return;

        if (label.font != font)
        {
            label.font = font;
            MeshRenderer renderer = label.GetComponent<MeshRenderer>();
            if (renderer != null)
            {
                // Replaces every renderer material with the font's single material, so the mesh
                // draws with the new font's texture.
                renderer.materials = new Material[] { font.material };
            }
        }
    }

    public Font GetFontByLanguage(LanguageId languageId)
    {
        FontData fontData = GetFontData(languageId);
        if (fontData != null)
        {
            return fontData.font;
        }
        return null;
    }

    public FontData GetFontData(LanguageId languageId)
    {
        // Callers still check for null, because the default font data may itself be missing.
        if (fontDatas.ContainsKey(languageId))
        {
            return fontDatas[languageId];
        }
        return FontSettings.Instance.defaultFontData;
    }
}
