/*
 * Per-language font set: a default TMP font, a character value and no bold. Each of these can be
 * overridden per label text type by the first matching entry in FontTypeDatas.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
/// <summary>
/// 语言的字体，区分了类型
/// </summary>
[System.Serializable]
public class FontData
{
    public LanguageId languageId;
    public Font font;
    public TMP_FontAsset tmpFont;
    public float character;
    public List<FontTypeData> FontTypeDatas;//不同的类型使用不同的字体
    public TMP_FontAsset GetFont(LabelTextFontType labelTextFontType)
    {
        // Each getter searches FontTypeDatas for the first entry with the requested type. When
        // none matches it falls back to the language-wide value, and GetBold falls back to false.
        var fontTypeData = FontTypeDatas.Find(item => item.labelTextFontType == labelTextFontType);
        if (fontTypeData == null)
        {
            return tmpFont;
        }
        return fontTypeData.tmpFont;
    }
    public float GetCharacter(LabelTextFontType labelTextFontType)
    {
        var fontTypeData = FontTypeDatas.Find(item => item.labelTextFontType == labelTextFontType);
        if (fontTypeData == null)
        {
            return character;
        }
        return fontTypeData.character;
    }

    public bool GetBold(LabelTextFontType labelTextFontType)
    {
        var fontTypeData = FontTypeDatas.Find(item => item.labelTextFontType == labelTextFontType);
        if (fontTypeData == null)
        {
            return false;
        }
        return fontTypeData.bold;
    }


}
