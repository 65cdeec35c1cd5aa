using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Dr;

[AddComponentMenu("")]
public class IAPManager : MonoBehaviour
{
    [Header("Google参数")] public string googlePublicKey = "";

    #region 购买通知

    public delegate void BuyReadyHandle(string cfgId);

    /// <summary>
    /// 购买成功回调
    /// </summary>
    public delegate void BuyCompleteHandle(string cfgId);

    /// <summary>
    /// 购买失败回调
    /// </summary>
    public delegate void BuyFailHandle(string cfgId, string error);

    /// <summary>
    /// 购买取消回调
    /// </summary>
    public delegate void BuyCancelHandle(string cfgId);

    public delegate void BuyFinishHandle(string cfgId);

    /// <summary>
    /// 发起读取
    /// </summary>
    public static event BuyReadyHandle On_ProductBuyReady;

    /// <summary>
    /// 成功
    /// </summary>
    public static event BuyCompleteHandle On_ProductBuyComplete;

    /// <summary>
    /// 失败
    /// </summary>
    public static event BuyFailHandle On_ProductBuyFail;

    /// <summary>
    /// 取消
    /// </summary>
    public static event BuyCancelHandle On_ProductBuyCancel;

    /// <summary>
    /// 完成
    /// </summary>
    public static event BuyFinishHandle On_ProductBuyFinish;

    public delegate void PurchaseResumeHandle(string cfgId);

    /// <summary>
    /// 恢复购买完成回调
    /// </summary>
    public static event PurchaseResumeHandle On_ProductResumeComplete;

    #endregion

    #region 询问商品信息回调

    /// <summary>
    /// 商品信息请求回调
    /// </summary>
    /// <param name="datas"></param>
    public delegate void ProductsSuccessHandle(List<IAPProvideData> datas);

    /// <summary>
    /// 请求成功
    /// </summary>
    public static event ProductsSuccessHandle On_ProductInfosHandle;

    /// <summary>
    /// 商品信息请求失败
    /// </summary>
    /// <param name="errorMsg"></param>
    public delegate void ProductsFailHandle(string errorMsg);

    private static ProductsSuccessHandle _requestProductSuccess;

    private static ProductsFailHandle _requestProductFail;

    private static string[] _requestCfgIds;
    #endregion

    #region 初始化

    /// <summary>
    /// Init already sets _instance. This assignment only matters for a component that is added some
    /// other way.
    /// </summary>
    private void Start()
    {
        _instance = this;
    }
    
    private void InitIAP(List<IIAPCfgItem> cfgItems)
    {
        // Repeated calls are ignored, including their config list.
        if (_isInit)
        {
            return;
        }

        _isInit = true;
        // Android gets IAPForGooglePlay, and every other platform, including the editor, gets
        // IAPForIOS. IAPForLocal is not selected here.
        _activeIap = Application.platform == RuntimePlatform.Android ? new IAPForGooglePlay() : new IAPForIOS();

        if (_activeIap != null)
        {
            _activeIap.Init(cfgItems);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init(string googlePublicKey, List<IIAPCfgItem> cfgItems = null)
    {
        if (_isInit) return;

        // This name is what GOName returns and what the native side addresses. IAPMessage on the
        // same object receives those messages.
        GameObject rootGo = new GameObject("IAPManager");
        //IAPMessage写的消息接口
        rootGo.AddComponent<IAPMessage>();
        // Kept across scene loads so native callbacks always have a target.
        DontDestroyOnLoad(rootGo);

        IAPManager manager = rootGo.AddComponent<IAPManager>();
        // _instance and googlePublicKey must be set before InitIAP, because IAPForGooglePlay reads
        // GooglePublicKey during its init.
        _instance = manager;
        manager.googlePublicKey = googlePublicKey;
        manager.InitIAP(cfgItems);
    }

    public static void Init()
    {
        if (_isInit) return;

        GameObject rootGo = new GameObject("IAPManager");
        //IAPMessage写的消息接口
        rootGo.AddComponent<IAPMessage>();
        DontDestroyOnLoad(rootGo);

        IAPManager manager = rootGo.AddComponent<IAPManager>();
        _instance = manager;
        // This overload leaves googlePublicKey at its field default.
        manager.InitIAP(IAPForAppStoreCfg.Instance.GetConfigItems);
    }


    #endregion

    #region 购买

    /// <summary>
    /// 是否已经购买过非消耗商品（如去广告）
    /// </summary>
    /// <param name="productIds"></param>
    /// <returns></returns>
    public static bool CheckNonConsumableProductPurchase(params string[] productIds)
    {
        // Before init, this reports the product as not purchased.
        if (!CheckInit()) return false;

        return _activeIap != null && _activeIap.CheckNonConsumableProductPurchase(productIds);
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="cfgId"></param>
    public static void Purchase(string cfgId)
    {
        if (!CheckInit()) return;

        // Ready fires before the platform call, so it always precedes Finish, Complete, Fail or
        // Cancel, even for synchronous completion.
        BuyReady(cfgId);

        if (_activeIap != null)
        {
            _activeIap.Purchase(cfgId);
        }
    }

    /// <summary>
    /// 恢复购买
    /// </summary>
    public static void PurchaseRestore()
    {
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.PurchaseRestore();
        }
    }

    #endregion

    #region 内购信息

    public static void UpdateIAPConfigs(List<IIAPCfgItem> cfgItems)
    {
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.UpdateIAPConfigs(cfgItems);
        }
    }

    public static void RequestProductInfo(string[] cfgIds, ProductsSuccessHandle successHandle,
        ProductsFailHandle failHandle)
    {
        if (!CheckInit()) return;

        // Handlers and ids are stored before calling the platform because IAPForLocal answers
        // synchronously. Only one request is kept, so a newer request replaces an older one's
        // handlers.
        _requestProductSuccess = successHandle;
        _requestProductFail = failHandle;
        _requestCfgIds = cfgIds;

        if (_activeIap != null)
        {
            _activeIap.RequestProductInfo(cfgIds);
        }
    }

    /// <summary>
    /// Tests _activeIap rather than _isInit.
    /// </summary>
    private static bool CheckInit()
    {
        if (_activeIap == null)
        {
            Debug.Log("[IAPManager]支付功能未启用");
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    public static T GetProductData<T>(string cfgId) where T : IIAPCfgItem
    {
        if (!CheckInit()) return default(T);
        return _activeIap.GetProductData<T>(cfgId);
    }

    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    public static IIAPCfgItem GetProductData(string cfgId)
    {
        if (!CheckInit()) return null;

        return _activeIap.GetProductData(cfgId);
    }

    /// <summary>
    /// 根据平台上的productId找到 IIAPCfgItem
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public static IIAPCfgItem GetProductDataByProductId(string productId)
    {
        if (!CheckInit()) return null;

        // For an unknown productId, GetCfgId returns null and the lookup then searches for an item
        // whose ItemID is null.
        return GetProductData(_activeIap.GetCfgId(productId));
    }
    /// <summary>
    /// 获取数据列表
    /// </summary>
    /// <returns></returns>
    public static List<IIAPCfgItem> GetProductDatas()
    {
        if (!CheckInit()) return null;

        return _activeIap.ProductDatas;
    }
    #endregion

    public static string GOName
    {
        get { return _instance == null ? "" : _instance.gameObject.name; }
    }

    public static string GooglePublicKey
    {
        // Throws if no IAPManager instance exists yet.
        get { return _instance.googlePublicKey; }
    }

    #region 回调

    private static void BuyReady(string cfgId)
    {
        if (On_ProductBuyReady != null)
        {
            On_ProductBuyReady(cfgId);
        }
    }

    private static void BuyFail(string cfgId, string error)
    {
        Debug.Log($"[IAPManager]BuyFail:{cfgId} error:{error}");
        if (On_ProductBuyFail != null)
        {
            On_ProductBuyFail(cfgId, error);
        }

        // Fail fires first and Finish last.
        BuyFinish(cfgId);
    }

    private static void BuyFinish(string cfgId)
    {
        if (On_ProductBuyFinish != null)
        {
            On_ProductBuyFinish(cfgId);
        }
    }

    private static void BuyCancel(string cfgId)
    {
        Debug.Log($"[IAPManager]BuyCancle:{cfgId}");
        if (On_ProductBuyCancel != null)
        {
            On_ProductBuyCancel(cfgId);
        }

        BuyFinish(cfgId);
    }

    /// <summary>
    /// 一次性购买完成
    /// </summary>
    /// <param name="cfgId"></param>
    private static void BuyComplete(string cfgId)
    {
        Debug.Log($"[IAPManager]BuyComplete:{cfgId}");
        // Here Finish fires before Complete, unlike Fail and Cancel. Finish handlers cannot assume
        // Complete has already run.
        BuyFinish(cfgId);

        if (On_ProductBuyComplete != null)
        {
            On_ProductBuyComplete(cfgId);
        }
    }

    private static void PurchaseResumeComplete(string cfgId)
    {
        if (On_ProductResumeComplete != null)
        {
            On_ProductResumeComplete(cfgId);
        }
    }

    /// <summary>
    /// 检验商品数据
    /// </summary>
    /// <param name="skuItems"></param>
    internal static void internal_RequestProductsFinish(List<IAPSkuItem> skuItems)
    {
        Debug.Log("[IAPManager]获取到产品列表: " + skuItems.Count);
        var datas = new List<IAPProvideData>();
        // No request stored yet, so all SKUs are matched by productId instead.
        if (_requestCfgIds == null)
        {
            datas = ExchangeProvideDatas(skuItems);
        }
        else
        {
            // The output follows the requested cfgId order, and cfgIds with no matching SKU are
            // left out. Example: requesting [a, b, c] with SKUs for a and c gives two entries, a
            // then c.
            var length = _requestCfgIds.Length;
            for (var i = 0; i < length; i++)
            {
                var cfgId = _requestCfgIds[i];

                var info = new IAPProvideData()
                {
                    cfgId = cfgId,
                };

                // If several SKUs share a productId, the last one's fields win.
                var find = false;
                foreach (var skuItem in skuItems)
                {
                    var itemData = GetProductData(cfgId);
                    if (itemData != null && skuItem.productId == itemData.ProductId)
                    {
                        find = true;
                        ExchangeProvideData(skuItem, ref info);
                    }
                }

                if (find)
                {
                    datas.Add(info);
                }
            }
        }

        // _requestCfgIds is not cleared, so later product lists are also filtered by the last
        // request.
        if (_requestProductSuccess != null)
        {
            _requestProductSuccess.Invoke(datas);
        }

        if (On_ProductInfosHandle != null)
        {
            // Subscribers get the unfiltered mapping of every SKU, not the request-filtered list.
            On_ProductInfosHandle(ExchangeProvideDatas(skuItems));
        }
    }

    private static List<IAPProvideData> ExchangeProvideDatas(List<IAPSkuItem> skuItems)
    {
        var datas = new List<IAPProvideData>();

        foreach (var skuItem in skuItems)
        {
            var itemData = GetProductDataByProductId(skuItem.productId);
            if (itemData != null)
            {
                IAPProvideData info = new IAPProvideData
                {
                    cfgId = itemData.ItemID,
                };

                ExchangeProvideData(skuItem, ref info);

                datas.Add(info);
            }
        }

        return datas;
    }

    /// <summary>
    /// SKUItem到ProvideData数据替换
    /// </summary>
    private static void ExchangeProvideData(IAPSkuItem skuItem, ref IAPProvideData provideData)
    {
        provideData.formatPrice = skuItem.formatPrice;
        provideData.title = skuItem.title;
        provideData.desc = skuItem.desc;
    }

    #endregion

    #region 内部函数
    internal static void internal_CallBySDK_ProductInfosReceive(IAPProductInfoData info)
    {
        // SDK callbacks that arrive before init are dropped.
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.Internal_ProductInfosReceive(info);
        }
    }

    internal static void internal_CallBySDK_BuyComplete(string productId)
    {
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.Internal_ProductBuyComplete(productId);
        }
    }

    internal static void internal_CallBySDK_BuyFail(string productId, string error)
    {
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.Internal_ProductBuyFail(productId, error);
        }
    }

    internal static void internal_CallBySDK_BuyCanceled(string productId)
    {
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.Internal_ProductBuyCanceled(productId);
        }
    }

    internal static void internal_CallBySDK_RestoreCompleted(string productId)
    {
        if (!CheckInit()) return;

        if (_activeIap != null)
        {
            _activeIap.Internal_ProductRestoreCompleted(productId);
        }
    }

    /// <summary>
    /// There is no init check here. Nothing happens when no fail handler is stored.
    /// </summary>
    internal static void internal_RequestProductInfoFail(string message)
    {
        if (_requestProductFail != null)
        {
            _requestProductFail(message);
        }
    }

    internal static void internal_BuyComplete(string cfgId)
    {
        BuyComplete(cfgId);
    }

    internal static void internal_BuyFail(string cfgId, string error)
    {
        BuyFail(cfgId, error);
    }

    internal static void internal_BuyCanceled(string cfgId)
    {
        BuyCancel(cfgId);
    }

    internal static void internal_RestoreCompleted(string cfgId)
    {
        PurchaseResumeComplete(cfgId);
    }

    #endregion

    #region 初始化参数

    /// <summary>
    /// Static state is shared by the whole app. _isInit is never reset, so init happens only once.
    /// </summary>
    private static BaseIAP _activeIap;
    private static IAPManager _instance;
    private static bool _isInit = false;

    #endregion
}
