using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按 Resources 路径显示图片的组件
/// </summary>
[RequireComponent(typeof(Image))]
public class ImageItem : MonoBehaviour
{
    /// <summary>
    /// 读取路径的图片，isNativeSize 时按图片原始尺寸显示
    /// </summary>
    public void SetPath(string path, bool isNativeSize)
    {
        Image image = GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(path);
        if (isNativeSize)
        {
            image.SetNativeSize();
        }
    }
}
