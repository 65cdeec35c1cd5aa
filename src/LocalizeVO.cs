/*
 * One localization row: id and text, with inited marking decoded rows and richText holding a
 * rich-tag preview.
 */
using UnityEngine;

public struct LocalizeVO
{
    [HideInInspector]
    public bool inited;
    public string id;
    [Multiline(20)]
    public string text;
    [Multiline(5)]
    string richText;
    void RichTagPreview()
    {
        richText = Visitor.RichTag.CovertText(this.text);
    }
}
