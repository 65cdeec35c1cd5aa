using UnityEngine;

/// <summary>
/// SpriteRenderer类的功能拓展
/// </summary>
namespace UnityEngine
{
    public static class SpriteRendererEx
    {
        /// <summary>
        /// 设置透明度
        /// </summary>
        public static void SetAlpha(this SpriteRenderer target, float alpha)
        {
            // Color is a struct, so it must be copied, edited and assigned back; setting
            // target.color.a directly does not compile.
            var tempcol = target.color;
            tempcol.a = alpha;
            target.color = tempcol;
        }

        public static void SetSprite(this SpriteRenderer target, Sprite sprite, float width)
        {
            target.sprite = sprite;
            Vector2 temp = new Vector2(sprite.rect.width, sprite.rect.height);
            // The sprite's pixel size is handed in by reference and rescaled by GameUtils, then
            // used directly as the local scale.
            global::GameUtils.ChangeBoxSizeByXSize(width, ref temp.x, ref temp.y);
            target.transform.localScale = temp;
        }
    }
}
