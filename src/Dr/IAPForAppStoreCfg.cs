using System.Collections.Generic;

namespace Dr
{
    public class IAPForAppStoreCfg : CSVConfig<IAPForAppStoreVO, IAPForAppStoreCfg>, IConfigView
    {
        public IAPForAppStoreCfg() : base("Config/IAPForAppStore")
        {
        }

        protected override IAPForAppStoreVO OnDecodeCSVHandle(CSVLine data, out string key)
        {
            IAPForAppStoreVO vo = new IAPForAppStoreVO();
            // ID and _id are both read from the ID column. _id is what ItemID returns and the
            // lookup key.
            vo.ID = data.GetString("ID");
            vo._id = data.GetString("ID");
            vo.Icon = data.GetString("Icon");
            vo._name = data.GetString("Name");
            vo._desc = data.GetString("Desc");
            vo.Count = data.GetInt("Count");
            vo._price = data.GetFloat("Price");
            vo._isConsumable = data.GetBool("IsConsumable");
            vo._productId = data.GetString("ProductId");
            // The config's key and the IAP cfgId are the same value.
            key = vo._id;
            return vo;
        }

        protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, IAPForAppStoreVO vo)
        {
            // The editor label has the form id(name).
            editorItem.displayName = vo._id + "(" + vo._name + ")";
        }

        /// <summary>
        /// 获取IAP商品配置的数据，赋值
        /// </summary>
        public List<IIAPCfgItem> GetConfigItems
        {
            // Builds a new list on every access, so the manager holds its own snapshot of the
            // config rows.
            get
            {
                var configs = new List<IIAPCfgItem>();
                configs.AddRange(GetConfigList());
                return configs;
            }
        }
    }
}
