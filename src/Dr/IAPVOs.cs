namespace Dr
{
    /// <summary>
    /// AppStore的内购商品VO
    /// </summary>
    public class IAPForAppStoreVO : IAPProductVO
    {
        public string Icon;
        public int Count;
    }
    
    /// <summary>
    /// 商品配置表信息VO
    /// </summary>
    public class IAPProductVO : IIAPCfgItem
    {
        /// <summary>
        /// Public copy of the ID column. The lookup key is _id.
        /// </summary>
        public string ID;
        
        /// <summary>
        /// These fields are internal, so only code in this assembly, such as the CSV decoder, can
        /// fill them. Other code reads them through the getters.
        /// </summary>
        internal string _id;
        internal string _name;
        internal string _desc;
        internal float _price;
        internal string _productId;
        internal bool _isConsumable;

        public string ItemID
        {
            get { return _id; }
        }

        public string ItemName
        {
            get { return _name; }
        }

        public string ItemDesc
        {
            get { return _desc; }
        }

        public float ItemPrice
        {
            get { return _price; }
        }

        public string ProductId
        {
            get { return _productId; }
        }

        public bool IsConsumable
        {
            get { return _isConsumable; }
        }
    }
}
