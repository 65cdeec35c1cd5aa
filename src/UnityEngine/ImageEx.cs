using UnityEngine;
using UnityEngine.UI;
using UnityEngine;

namespace UnityEngine
{
    public static class ImageEx
    {
        /// <summary>
        /// 设置Sprite 为空时隐藏
        /// </summary>
        public static void SetSprite(this UnityEngine.UI.Image image, Sprite sprite)
        {
            image.sprite = sprite;
            // A null sprite leaves the Image disabled instead of drawing a plain rect.
            image.enabled = sprite != null;
        }
        public static void SetSprite(this UnityEngine.UI.Image image, Sprite sprite, float width)
        {
            image.SetSprite(sprite);
            // The size comes from the sprite's rect, its part of the texture. A null sprite throws
            // here.
            Vector2 finalRectSize = new Vector2(sprite.rect.width, sprite.rect.height);
            GameUtils.ChangeBoxSizeByXSize(width, ref finalRectSize.x, ref finalRectSize.y);
            image.rectTransform.sizeDelta = finalRectSize;
        }
    }
}
