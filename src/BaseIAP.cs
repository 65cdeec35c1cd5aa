using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IAP基类
/// </summary>
/// 
/// <para>该类作为IAP的实现基类，提供具体实现需要实现的基础方法</para>
public abstract class BaseIAP
{
    /// <value>
    /// 每个平台需要实现的IAP支付基础方法
    /// </value>
    #region IAP子类需要实现
    
    /// <summary>
    /// 商品购买
    /// </summary>
    /// <param name="cfgId">商品在游戏内部的唯一id</param>
    protected abstract void OnPurchaseImplement(string cfgId);

    /// <summary>
    /// 恢复购买，已经实现的平台一定要实现此方法
    /// </summary>
    protected abstract void OnPurchaseRestoreImplement();

    /// <summary>
    /// 请求商品信息
    /// </summary>
    /// <param name="cfgIds"></param>
    protected abstract void OnRequestProductsImplement(string[] cfgIds);
    
    /// <summary>
    /// 检验非消耗型产品的购买情况
    /// </summary>
    /// <param name="cfgIds"></param>
    /// <returns></returns>
    protected abstract bool OnCheckNonConsumableProductPurchase(string[] cfgIds);  
    #endregion
    
    /// <summary>
    /// 配置文件读取产品数据
    /// </summary>
    private List<IIAPCfgItem> _cfgItems;


    #region Api
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="configs"></param>
    public void Init(List<IIAPCfgItem> configs)
    {
        // Configs are stored before OnInitImplement runs, so subclasses can already look up
        // product data during their own init.
        _cfgItems = configs;
        OnInitImplement();//子类的初始化实现
    }
    
    /// <summary>
    /// 热更新后调用更新所有商品的信息
    /// </summary>
    /// <param name="cfgItems"></param>
    public void UpdateIAPConfigs(List<IIAPCfgItem> cfgItems)
    {
        // Only the list reference is swapped; OnInitImplement is not rerun, so platform setup and
        // caches stay as they are. Later lookups and callbacks resolve against the new list.
        _cfgItems = cfgItems;
    }
    
    /// <summary>
    /// 检验非消耗型产品的购买情况
    /// </summary>
    /// <param name="productIds"></param>
    /// <returns></returns>
    public bool CheckNonConsumableProductPurchase(string[] productIds)
    {
        return OnCheckNonConsumableProductPurchase(productIds);
    }

    /// <summary>
    /// 通过cfg自己的唯一id
    /// </summary>
    /// <param name="cfgId"></param>    
    public void Purchase(string cfgId)
    {
        //IAP调取购买
        OnPurchaseImplement(cfgId);
    }

    /// <summary>
    /// 恢复购买接口
    /// </summary>
    public void PurchaseRestore()
    {
        OnPurchaseRestoreImplement();
    }

    /// <summary>
    /// 请求产品信息
    /// </summary>
    /// <param name="cfgIds"></param>
    public void RequestProductInfo(string[] cfgIds)
    {
        //开始查询IAP产品信息
        OnRequestProductsImplement(cfgIds);
    }
    
    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    public IIAPCfgItem GetProductData(string cfgId)
    {
        return GetProductData<IIAPCfgItem>(cfgId);
    }
    
    /// <summary>
    /// 根据游戏cfgid获取自定义的内购商品VO数据
    /// </summary>
    /// <param name="cfgId"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetProductData<T>(string cfgId) where T : IIAPCfgItem
    {
        // Linear scan where the first ItemID match wins, so later duplicates are unreachable. If
        // no config list was set, the foreach throws a NullReferenceException.
        foreach (var item in ProductDatas)
        {
            if (item.ItemID == cfgId)
            {
                // Throws InvalidCastException if the matching item is not a T.
                return (T) item;
            }
        }
        // No match gives default(T), which is null for class types.
        return default(T);
    }
    
    /// <summary>
    /// 根据商品Id获取其cfgId
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public string GetCfgId(string productId)
    {
        // Reverse lookup where the first item with this ProductId wins. Returns null when none
        // matches.
        foreach (var data in ProductDatas)
        {
            if (data.ProductId == productId)
            {
                return data.ItemID;
            }
        }

        return null;
    }

    /// <summary>
    /// 内部时的productId
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    public string GetProductId(string cfgId)
    {
        var productData = GetProductData<IIAPCfgItem>(cfgId);
        if (productData != null)
        {
            return productData.ProductId;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The result has the same length and order as cfgIds. Unknown cfgIds add null entries.
    /// Example: [a, x, b] with x unknown gives [pa, null, pb].
    /// </summary>
    public List<string> GetProductIds(string[] cfgIds)
    {
        List<string> ret = new List<string>();
        foreach (var cfgid in cfgIds)
        {
            ret.Add(GetProductId(cfgid));
        }

        return ret;
    }

    /// <summary>
    /// 配置表的商品数据
    /// </summary>
    public List<IIAPCfgItem> ProductDatas
    {
        get
        {
            // This only logs. It still returns null, so callers that iterate will throw.
            if (_cfgItems == null)
            {
                Debug.LogError("配置表数据未设置");
            }

            return _cfgItems;
        }
    }
    #endregion
    
    
    #region 内部隐式实现

    internal void Internal_ProductInfosReceive(IAPProductInfoData info)
    {
        OnProductInfosReceive(info);
    }

    /// <summary>
    /// The SDK reports the platform productId, and it is mapped back to the game's cfgId here. An
    /// unknown productId passes a null cfgId on to the manager.
    /// </summary>
    internal void Internal_ProductBuyComplete(string productId)
    {
        CallProductBuyComplete(GetCfgId(productId));
    }

    internal void Internal_ProductBuyFail(string productId, string error)
    {
        CallProductBuyFail(GetCfgId(productId), error);
    }

    internal void Internal_ProductBuyCanceled(string productId)
    {
        CallProductBuyCanceled(GetCfgId(productId));
    }

    internal void Internal_ProductRestoreCompleted(string productId)
    {
        CallProductRestoreCompleted(GetCfgId(productId));
    }

    #endregion

    #region 加载

    /// <summary>
    /// 开始实现
    /// </summary>
    protected virtual void OnInitImplement()
    {
    }

    /// <summary>
    /// The default does nothing. An override must call CallProductsRequestSuccess, or the request's
    /// success handler never fires.
    /// </summary>
    protected virtual void OnProductInfosReceive(IAPProductInfoData info)
    {
    }
    
    #endregion


    #region 回掉触发
    
    protected void CallProductBuyComplete(string cfgId)
    {
        IAPManager.internal_BuyComplete(cfgId);
    }

    protected void CallProductBuyFail(string cfgId, string message)
    {
        IAPManager.internal_BuyFail(cfgId, message);
    }

    protected void CallProductBuyCanceled(string cfgId)
    {
        IAPManager.internal_BuyCanceled(cfgId);
    }

    protected void CallProductRestoreCompleted(string cfgId)
    {
        IAPManager.internal_RestoreCompleted(cfgId);
    } 
    
    /// <summary>
    /// 子类请求成功
    /// </summary>
    /// <param name="products"></param>
    protected void CallProductsRequestSuccess(List<IAPSkuItem> products)
    {
        IAPManager.internal_RequestProductsFinish(products);
    }

    /// <summary>
    /// 子类请求失败
    /// </summary>
    /// <param name="message"></param>
    protected void CallProductRequestFail(string message)
    {
        IAPManager.internal_RequestProductInfoFail(message);
    }

    #endregion
}
