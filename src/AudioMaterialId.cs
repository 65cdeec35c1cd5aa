/// <summary>
/// 音频通用材质类型
/// </summary>
public static class AudioMaterialId
{
    /// <summary>
    /// Footstep is a category name; the eight values after it are materials, and five of them match
    /// a Footsteps_ key in AudioId.
    /// </summary>
    public const string Footstep = "Footstep";
    public const string Carpet = "Carpet";
    public const string Dirt = "Dirt";
    public const string Stairs = "Stairs";
    public const string Wood = "Wood";
    public const string Concrete = "Concrete";
    public const string Water = "Water";
    public const string Rock = "Rock";
    public const string Bullet = "Bullet";
}
