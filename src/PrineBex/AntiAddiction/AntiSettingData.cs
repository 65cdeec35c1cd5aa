namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 服务器下发的防沉迷设置
    /// Not serialized, so it stays null until the server's settings are loaded and AntiSetting
    /// falls back to its local ones.
    /// </summary>
    public class AntiSettingData
    {
        public AntiProjectSettingData projectSettingData;
        public AntiGeneralSettingData generalSettingData;
    }
}
