using System.Collections.Generic;
using UnityEngine;

public class IAPForLocal : BaseIAP
{
    protected override bool OnCheckNonConsumableProductPurchase(string[] cfgIds)
    {
        // Every non-consumable product counts as owned.
        return true;
    }

    protected override void OnPurchaseImplement(string cfgId)
    {
        // Completes synchronously with no store call. Ready, Finish and Complete all fire inside
        // IAPManager.Purchase.
        CallProductBuyComplete(cfgId);
    }

    protected override void OnPurchaseRestoreImplement()
    {
        
    }

    protected override void OnRequestProductsImplement(string[] cfgIds)
    {
        List<IAPSkuItem> skuItems = new List<IAPSkuItem>();
        foreach (var cfgId in cfgIds)
        {
            // An unknown cfgId gives null here, and the initializer below throws.
            var itemData = GetProductData(cfgId);

            var item = new IAPSkuItem
            {
                title = itemData.ItemName,
                desc = itemData.ItemDesc,
                productId = itemData.ProductId,
                price = "￥" + itemData.ItemPrice,
                formatPrice = "￥" + itemData.ItemPrice,
                priceCurrencyCode = cfgId,
            };
            
            skuItems.Add(item);
        }
        
        //发起数据回调
        CallProductsRequestSuccess(skuItems);
    }
}
