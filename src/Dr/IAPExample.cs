using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Dr
{
    /// <summary>
    /// IAP例子
    /// </summary>
    public class IAPExample : MonoBehaviour
    {
        public GUISkin guiSkin;

        [Header("属性")]
        /// <summary>
        /// google支付key
        /// </summary>
        public string googlePublicKey;

        public string testJson;
        public string testJson2;
        public string testJson3;

        /// <summary>
        /// 已加载的商品信息
        /// </summary>
        private List<IAPProvideData> _provideDatas;

        private void Start()
        {
            // The Google key is only read when running on Android.
            IAPManager.Init(googlePublicKey, IAPForAppStoreCfg.Instance.GetConfigItems);

            // The events are static, so each subscription here must be removed in OnDestroy.
            // Otherwise the destroyed component keeps getting invoked.
            IAPManager.On_ProductBuyReady += OnBuyReadyHandle;
            IAPManager.On_ProductBuyFinish += OnBuyFinishHandle;
            IAPManager.On_ProductBuyComplete += OnBuyCompleteHandle;
            IAPManager.On_ProductBuyCancel += OnBuyCancelHandle;
            IAPManager.On_ProductBuyFail += OnBuyFailHandle;
            IAPManager.On_ProductResumeComplete += OnProductResumeComplete;
        }

        private void OnDestroy()
        {
            IAPManager.On_ProductBuyReady -= OnBuyReadyHandle;
            IAPManager.On_ProductBuyFinish -= OnBuyFinishHandle;
            IAPManager.On_ProductBuyComplete -= OnBuyCompleteHandle;
            IAPManager.On_ProductBuyCancel -= OnBuyCancelHandle;
            IAPManager.On_ProductBuyFail -= OnBuyFailHandle;
            IAPManager.On_ProductResumeComplete -= OnProductResumeComplete;
        }

        /// <summary>
        /// testJson2 must be a JSON array of SKU objects, and testJson3 a JSON string array.
        /// </summary>
        private void TestRecieve()
        {
            //1.
            List<IAPSkuItem> skus = JsonConvert.DeserializeObject<List<IAPSkuItem>>(testJson2);
            Debug.Log(skus);

            //2.
            string[] ids = JsonConvert.DeserializeObject<string[]>(testJson3);
            Debug.Log(ids);
        }

        #region 购买回调

        private void OnBuyReadyHandle(string cfgId)
        {
            ShowMessage("购买中，请稍后.....");
        }

        private void OnBuyFinishHandle(string cfgId)
        {
            ShowMessage("购买流程结束！");
        }

        private void OnBuyCompleteHandle(string cfgId)
        {
            ShowMessage("购买成功:" + cfgId);

            ShowMessage("获取道具:" + cfgId);
        }

        private void OnBuyCancelHandle(string cfgId)
        {
            ShowMessage("购买取消！");
        }

        /// <summary>
        /// 恢复内购成功
        /// </summary>
        /// <param name="cfgId"></param>
        private void OnProductResumeComplete(string cfgId)
        {
            ShowMessage("恢复成功:" + cfgId);
            ShowMessage("非消耗型道具，根据需求修改逻辑，如去广告:" + cfgId);
        }

        private void OnBuyFailHandle(string cfgId, string error)
        {
            ShowMessage(string.Format("{0}购买失败,原因是:{1}", cfgId, error));
        }

        #endregion

        #region 交互事件

        /// <summary>
        /// OnGUI runs several times per frame, but Button returns true only for the click event.
        /// </summary>
        private void OnGUI()
        {
            GUI.skin = guiSkin;
            GUILayout.BeginArea(new Rect(10f, 10f, 800f, 800f));
            {
                //1.请求商品信息
                if (GUILayout.Button("请求商品信息"))
                {
                    StartQueryProducts();
                }

                if (GUILayout.Button("恢复内购"))
                {
                    ShowMessage("开始恢复内购");
                    IAPManager.PurchaseRestore();
                }

                // Only cfgIds that matched a config entry reach _provideDatas, so the lookup below
                // finds its item while the configs are unchanged.
                if (_provideDatas != null)
                {
                    for (var i = 0; i < _provideDatas.Count; i++)
                    {
                        IAPProvideData data = _provideDatas[i];

                        //商品数据
                        IAPProductVO voItem = GetProductItemData(data.cfgId);

                        GUILayout.BeginHorizontal();

                        GUILayout.Label(voItem.ItemName + ":");
                        GUILayout.Label(voItem.ItemDesc);

                        //发起购买
                        if (GUILayout.Button(string.Format("买它{0}", data.formatPrice)))
                        {
                            // _id is the same value as the cfgId that the manager expects.
                            IAPManager.Purchase(voItem._id);
                        }

                        GUILayout.EndHorizontal();
                    }
                }

                GUILayout.Space(20f);

                scrollPos = GUILayout.BeginScrollView(scrollPos);
                GUILayout.Label("日志信息：");
                GUILayout.Label(message);
                GUILayout.EndScrollView();
            }
            GUILayout.EndArea();
        }
        //--------请求商品列表信息---------------------------------------------------------------------------------
        /// <summary>
        /// 开始查询商品信息
        /// </summary>
        private void StartQueryProducts()
        {
            List<string> cfgids = new List<string>();
            // Requests every configured id. Ids without a store SKU are dropped from the success
            // list.
            var configs = IAPForAppStoreCfg.Instance.GetConfigList();
            foreach (var vo in configs)
            {
                cfgids.Add(vo._id);
            }

            ShowMessage("开始查询产品列表:" + string.Join(",", cfgids.ToArray()));

            //发起商品价格查询
            IAPManager.RequestProductInfo(cfgids.ToArray(), QuerySuccessHandle, QueryFailHandle);
        }

        ///产品查询成功
        private void QuerySuccessHandle(List<IAPProvideData> datas)
        {
            //完成商品列表，展示商品，提示可该商品
            _provideDatas = datas;
            // The count can be smaller than the number of requested ids.
            ShowMessage("商品查询成功：" + datas.Count);
        }

        ///产品查询失败
        private void QueryFailHandle(string errormsg)
        {
            ShowMessage("查询失败：" + errormsg);
        }
        #endregion


        #region 测试输出

        private string message = "";

        private void ShowMessage(string msg)
        {
            // Appends, so the log label shows every message since start.
            message = message + msg + "\n";
        }

        private Vector2 scrollPos = Vector2.zero;

        #endregion

        private IAPProductVO GetProductItemData(string cfgId)
        {
            return IAPManager.GetProductData<IAPProductVO>(cfgId);
        }
    }
}
