/*
 * Label component that shows the primary text for its key on a text component on the same
 * GameObject. It checks UGUI Text, then TextMesh, then TMP_Text, and writes only the first one
 * found. After each write the font is checked for the current language. The secondary text is
 * ignored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationLabel : LocalizeKeyTarget {
    public bool useRichTag;
    public LabelTextFontType labelTextFontType;//文本类型 影响字体
    private Text label;
    private TextMesh text3d;
    private TMP_Text tmp_Text;
    protected override void OnDoLocalizeHandle(string primaryText, string secondaryText)
    {
        ChangeText(primaryText);
    }

    [ContextMenu("Validate")]
    void OnValidate()
    {
        // Runs on inspector edits and from the Validate context menu. The lookup initializes the
        // manager in edit mode through PrimaryLocalizeCfg.
        if (!string.IsNullOrEmpty(key))
        {
            OnLocalizeUpdateHandle();
        }
    }

    public void ChangeLocalization(string key)
    {
        // Sets the key and writes the text at once, without waiting for a language change.
        this.key = key;
        ChangeText(GetLocalizeText(key));
    }

    public void ChangeText(string text)
    {
        if (useRichTag)
        {
            // Rich-tag conversion runs before the text reaches any component.
            text = Visitor.RichTag.CovertText(text);
        }
        if (UGUILabel != null)
        {
            UGUILabel.text = text;
            Visitor.FontModule.VerifyFont(UGUILabel, CurrentLanguage);
        }
        else if(Text3D != null)
        {
            Text3D.text = text;
            Visitor.FontModule.VerifyFont(Text3D, CurrentLanguage);
        }
        else if(TMP_Text != null)
        {
            TMP_Text.text = text;
            Visitor.FontModule.VerifyFont(TMP_Text, labelTextFontType, CurrentLanguage);
        }
    }

    public string CurrentText
    {
        get
        {
            if (UGUILabel != null)
            {
                return UGUILabel.text;
            }
            else if (Text3D != null)
            {
                return Text3D.text;
            }
            else if (TMP_Text != null)
            {
                return TMP_Text.text;
            }
            return "";
        }
    }
    

    Text UGUILabel
    {
        get
        {
            // The component is cached lazily. Unity's null check also queries again once the
            // cached component is destroyed.
            if (label == null)
            {
                label = GetComponent<Text>();
            }
            return label;
        }
    }

    TextMesh Text3D
    {
        get
        {
            if (text3d == null)
            {
                text3d = GetComponent<TextMesh>();
            }
            return text3d;
        }
    }

    TMP_Text TMP_Text {
        get {
            if (tmp_Text == null) {
                tmp_Text = GetComponent<TMP_Text>();
            }
            return tmp_Text;
        }
    }
}
