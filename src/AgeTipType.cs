/// <summary>
/// Lists three age tip values, numbered 0 to 2 by declaration order.
/// </summary>
public enum AgeTipType
{
    Eight,
    Twelve,
    Sixteen,
}
