using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAPBridge
{
    private class RequestSkuData
    {
        public string[] productIds;
    }

    /// <summary>
    /// goName is the GameObject that native callbacks are sent to. It must match the object that
    /// carries IAPMessage.
    /// </summary>
    public static void InitIAp(string goName, string publicKey = "")
    {
        Debug.Log($"[IAPBridge]InitIAp:{goName}=={publicKey}");
        StoreStandIn.Init(goName, publicKey);
    }
    
    public static bool IAPEnabeld()
    {
        return false;
    }

    public static bool CheckNonConsumableProductPurchase(IEnumerable<string> productIds)
    {
        // Receives only the productIds that are missing from the local purchase cache.
        return StoreStandIn.IsOwned(productIds);
    }
    
    /// <summary>
    /// 发起请求
    /// </summary>
    /// <param name="productIds"></param>
    public static void RequstProducts(List<string> productIds)
    {
        StoreStandIn.RequestProducts(productIds);
    }

    /// <summary>
    /// 发起内购
    /// </summary>
    /// <param name="productId"></param>
    public static void SendBuyProduct(string productId, bool isConsumable)
    {
        Debug.Log($"[IAPBridge]SendBuyProduct:{productId} isConsumable:{isConsumable}");
        // isConsumable is passed through so the store can treat the purchase accordingly.
        StoreStandIn.Buy(productId, isConsumable);
    }

    /// <summary>
    /// 恢复内购
    /// </summary>
    public static void RestoreProduct()
    {
        Debug.Log("[IAPBridge]Restore!");
        StoreStandIn.Restore();
    }
}
