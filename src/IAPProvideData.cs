/// <summary>
/// Holds one product's config id, title, description and price text, all as strings.
/// </summary>
public struct IAPProvideData
{
    public string cfgId;
    public string title;
    public string desc;
    public string formatPrice;
}
