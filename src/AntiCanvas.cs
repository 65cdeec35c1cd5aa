/*
 * Sets the canvas scaler's reference resolution from AntiData and picks how it matches width or
 * height from the screen orientation.
 */
using UnityEngine;
using UnityEngine.UI;


public class AntiCanvas : MonoBehaviour
{
    /// <summary>
    /// windowLayer holds the windows managed by AntiGUIControl, and topLayer holds the
    /// remaining-time UI.
    /// </summary>
    public Transform windowLayer;
    public Transform topLayer;

    public void Adjust(AntiData antiData)
    {
        CanvasScaler cs = GetComponent<CanvasScaler>();
        cs.referenceResolution = new Vector2(antiData.devWidth, antiData.devHeight);
        
        /// 是否是全面屏
        bool isIPhoneXFamily = AntiAddictionSystem.IsFullDisplay();
        if (isIPhoneXFamily)
        {

            // In landscape, 1 matches height. In portrait the value is devHeight/devWidth cast to
            // int, so the default 1080/1920 gives 0 and the scaler matches width.
            cs.matchWidthOrHeight = Screen.width > Screen.height ? 1 : (int)(antiData.devHeight / antiData.devWidth);
        }
        else
        {
            cs.matchWidthOrHeight = Screen.width > Screen.height ? 1 : (int)(antiData.devHeight / antiData.devWidth);
        }
    }
}
