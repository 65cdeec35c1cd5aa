using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 商品信息
/// </summary>
public class IAPProductInfoData
{
    /// <summary>
    /// Filled by Newtonsoft from native JSON, so member names must match the payload keys.
    /// </summary>
    public List<IAPSkuItem> skuItems;
    public string[] invalidIds = null;
}

/// <summary>
/// 实现自定义数据格式
/// </summary>
public struct IAPSkuItem
{
    /// <summary>
    /// This is a struct, so assignments and foreach variables are copies, and edits to them do not
    /// change the list.
    /// </summary>
    public string productId;
    public string title;
    public string desc;
    public string price;
    public string formatPrice;
    /// <summary>
    /// IAPForLocal puts the cfgId here.
    /// </summary>
    public string priceCurrencyCode;
    public string skuType;

    public override string ToString()
    {
        return
            $"[productId]:{productId} [title]:{title} [desc]:{desc} [price]:{price} [formatPrice]:{formatPrice} [priceCurrencyCode]:{priceCurrencyCode} [skuType:]{skuType}";
    }
}
