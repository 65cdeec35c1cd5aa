using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ObvaLor;

public class IAPForIOS : BaseIAP
{
    /// <summary>
    /// IAPForGooglePlay inherits this key, so both platforms persist under the same save entry.
    /// </summary>
    private const string SaveKey = "ProductDataCache_IOS";

    private HashSet<string> _cacheProducts;
    
    protected virtual string PublicKey
    {
        get { return ""; }
    }

    protected override void OnInitImplement()
    {
        IAPBridge.InitIAp(IAPManager.GOName, PublicKey);

        // A missing or empty save entry starts with an empty cache.
        var jsonData = Visitor.SaveData.Global.GetString(SaveKey, "");
        if (!string.IsNullOrEmpty(jsonData))
        {
            _cacheProducts = JsonUtil.FromJson<HashSet<string>>(jsonData);
        }
        else
        {
            _cacheProducts = new HashSet<string>();
        }

        // Never unsubscribed. Every completed purchase, consumable or not, is recorded.
        IAPManager.On_ProductBuyComplete += OnProductBuyComplete;
    }

    protected override bool OnCheckNonConsumableProductPurchase(string[] cfgIds)
    {
        // Cached productIds skip the store query. Example: with cfgIds [a, b] and a cached, only b
        // is asked. With all cached, or with no ids, this returns true without a store call.
        var productIds = new HashSet<string>(GetProductIds(cfgIds));
        productIds.ExceptWith(_cacheProducts);
        return productIds.Count <= 0 || IAPBridge.CheckNonConsumableProductPurchase(productIds);
    }

    protected override void OnPurchaseImplement(string cfgId)
    {
        // An unknown cfgId gives null here, and the next line throws.
        var voItem = GetProductData(cfgId);
        
        IAPBridge.SendBuyProduct(voItem.ProductId, voItem.IsConsumable);
    }

    protected override void OnPurchaseRestoreImplement()
    {
        IAPBridge.RestoreProduct();
    }

    protected override void OnRequestProductsImplement(string[] cfgIds)
    {
        IAPBridge.RequstProducts(GetProductIds(cfgIds));
    }

    protected override void OnProductInfosReceive(IAPProductInfoData info)
    {
        base.OnProductInfosReceive(info);
        
        // Only skuItems are forwarded; invalidIds are not passed on.
        CallProductsRequestSuccess(info.skuItems);
    }

    private void OnProductBuyComplete(string cfgid)
    {
        // Maps cfgId back to productId and rewrites the whole set to storage on every purchase.
        _cacheProducts.Add(GetProductId(cfgid));
        Visitor.SaveData.Global.SetString(SaveKey, JsonUtil.ToJson(_cacheProducts));
    }
}
