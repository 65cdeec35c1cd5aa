/*
 * Font settings asset, loaded lazily from Resources under "FontSettings". While the load returns
 * null, each Instance access tries again.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Font Setting", menuName = "Ego/Font Setting")]
public class FontSettings : BaseScriptableObject
{
    private static FontSettings _instance;
    public static FontSettings Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<FontSettings>("FontSettings");
            }
            return _instance;
        }
    }
    public FontData defaultFontData;
    public FontData[] otherFontDatas = new FontData[0];
}
