using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// IAP消息接收
/// </summary>
public class IAPMessage : MonoBehaviour
{
    /// <summary>
    /// Null until Start runs, which is the frame after Init creates the object.
    /// </summary>
    public static GameObject Bridge { get; private set; }

    /// <summary>
    /// Field names must match the keys in the native JSON payload.
    /// </summary>
    private class BuyFailData
    {
        public string productId;
        public string error;
    }

    private void Start()
    {
        Bridge = gameObject;
    }

    /// <summary>
    /// 接收自定义的信息
    /// </summary>
    private void RecieveProductInfos(string jsonData)
    {
        // An empty payload is ignored silently, so no success or fail handler fires.
        if (string.IsNullOrEmpty(jsonData))
        {
            return;
        }

        // Malformed JSON throws from Newtonsoft.
        IAPProductInfoData info = JsonConvert.DeserializeObject<IAPProductInfoData>(jsonData);
        OnProductInfoReceived(info);
    }
    
    private void ProductRequestFail(string message)
    {
        OnProductInfoFail(message);
    }

    private void ProductBuyComplete(string productId)
    {
        OnProductBuyComplete(productId);
    }

    private void ProductBuyFailed(string jsonData)
    {
        // This payload is a JSON object with productId and error. The other messages carry the
        // bare productId.
        BuyFailData buyFailData = JsonConvert.DeserializeObject<BuyFailData>(jsonData);
        OnBuyProductFail(buyFailData.productId, buyFailData.error);
    }

    private void ProvideContent(string msg)
    {
    }

    /// <summary>
    /// 买家取消
    /// </summary>
    /// <param name="productId"></param>
    private void ProductBuyCancled(string productId)
    {
        OnBuyProductCancled(productId);
    }

    private void RestoreComplete(string productId)
    {
        OnRestoreCompleted(productId);
    }

    private void OnProductInfoReceived(IAPProductInfoData info)
    {
        Debug.Log("[IAPMessage]Unity接收到商品信息:" + info.ToString());
        IAPManager.internal_CallBySDK_ProductInfosReceive(info);
    }

    private void OnProductInfoFail(string error)
    {
        Debug.Log("[IAPMessage]Unity商品信息请求失败:" + error);
        IAPManager.internal_RequestProductInfoFail(error);
    }

    private void OnProductBuyComplete(string productId)
    {
        Debug.Log($"[IAPMessage]购买完成{productId}");
        IAPManager.internal_CallBySDK_BuyComplete(productId);
    }

    private void OnBuyProductFail(string productId, string error)
    {
        Debug.Log($"[IAPMessage]购买失败:{productId} 错误信息{error}");
        IAPManager.internal_CallBySDK_BuyFail(productId, error);
    }

    private void OnBuyProductCancled(string productId)
    {
        Debug.Log($"[IAPMessage]购买取消{productId}");
        IAPManager.internal_CallBySDK_BuyCanceled(productId);
    }

    private void OnRestoreCompleted(string productId)
    {
        Debug.Log($"[IAPMessage]恢复购买完成:{productId}");
        IAPManager.internal_CallBySDK_RestoreCompleted(productId);
    }
}
