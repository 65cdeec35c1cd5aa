/*
 * Font, character value and bold override for one label text type.
 */
using TMPro;
[System.Serializable]
public class FontTypeData
{
    public LabelTextFontType labelTextFontType;//什么文字类型
    public TMP_FontAsset tmpFont;
    public float character;
    public bool bold;//是否加粗
}
