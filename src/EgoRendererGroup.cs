using UnityEngine;

/// <summary>
/// 渲染组：统一设置自身及子节点所有 SpriteRenderer 的颜色或透明度
/// </summary>
public class EgoRendererGroup : BaseObject
{
    public void SetAlpha(float alpha)
    {
        // Includes this object's own renderer; inactive children are skipped.
        foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            spriteRenderer.SetAlpha(alpha);
        }
    }

    public void SetColour(Color colour)
    {
        foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            // Replaces the whole colour, alpha included.
            spriteRenderer.color = colour;
        }
    }
}
