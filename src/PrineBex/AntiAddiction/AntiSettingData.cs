using System;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 服务器下发的防沉迷设置
    /// </summary>
    [Serializable]
    public class AntiSettingData
    {
        public AntiProjectSettingData projectSettingData;
        public AntiGeneralSettingData generalSettingData;
    }
}
