public interface IIAPCfgItem
{
    string ItemID { get; }
    string ItemName { get; }
    string ItemDesc { get; }
    /// <summary>
    /// ItemPrice is a float, so any display price comes from a formatted value rather than from
    /// this.
    /// </summary>
    float ItemPrice { get; }
    /// <summary>
    /// 商城商品ID
    /// </summary>
    string ProductId { get; }
    /// <summary>
    /// 是否是消耗品
    /// </summary>
    bool IsConsumable { get; }
}
