namespace ObvaLor
{
    public enum ChannelName
    {
        /// <summary>
        /// Values are explicit, so any stored or compared number stays fixed when reordered.
        /// </summary>
        IOS = 0, //iOS
        IOSCN = 1, //iOS 国服
        HUAWEI = 2, //华为
        TAPTAP = 3, //Taptap
        HYKB = 4, //好游快爆
        XIAOMI = 5, //小米
        BILIBILI = 6, //B 站
        VIVO = 7, //vivo
        STEAM = 8, //Steam
        WEGAME = 9, //WeGaMe
        OPPO = 10, //OPPO
        TEST = 11, //游戏测试
    }
}
