/*
 * Crops a sprite's texture to the aspect ratio of a target size and returns a new sprite with a
 * centered pivot. The two-argument form passes an offset of 0.
 */
using UnityEngine;

namespace UnityEngine
{
    public static class SpriteEx
    {
        public static Sprite SpriteClipSize(this Sprite ownerSprite, Vector2 targetSize)
        {
            return SpriteClipSize(ownerSprite, targetSize, 0);
        }
        
        public static Sprite SpriteClipSize(this Sprite ownerSprite, Vector2 targetSize, float pointOffset)
        {
            if (ownerSprite == null)
                return null;

            Vector2 size = targetSize;
            float targetXByY = size.x / size.y;
            //原来图片尺寸
            float spriteWidth = ownerSprite.texture.width;
            float spriteHeight = ownerSprite.texture.height;
            float spriteRate = spriteWidth / spriteHeight;
            float x = spriteWidth;
            float y = spriteHeight;
            // Trims whichever side is too long. Example: a 200x100 texture with a 1:1 target has
            // rate 2 > 1, so the width becomes 100 and the crop is 100x100 starting at x 50.
            if (targetXByY < spriteRate)
            {
                x = spriteHeight * targetXByY;
            }
            else if (targetXByY > spriteRate)
            {
                y = spriteWidth / targetXByY;
            }

            float xOffset = (spriteWidth - x) / 2;
            float yOffset = (spriteHeight - y) / 2;
            xOffset = Mathf.Max(xOffset, 0);
            yOffset = Mathf.Max(yOffset, 0);

            // pointOffset scales the centered offset: 0 keeps the crop centered, 1 moves it to the
            // far edge, and -1 moves it to the texture origin.
            xOffset += xOffset * pointOffset;
            yOffset += yOffset * pointOffset;

            return Sprite.Create(ownerSprite.texture, new Rect(xOffset, yOffset, x, y), new Vector2(0.5f, 0.5f));
        }
    }

}
