namespace Dr.Editor
{
    /// <summary>
    /// Achievement的配置id下拉框属性
    /// </summary>
    public class AchievementIdAttribute : EgoConfigIdAttribute
    {
        public override IConfig CsvConfig
        {
            // The dropdown lists AchievementCfg entries through its shared singleton.
            get { return CSVConfig<AchievementVO, AchievementCfg>.Instance; }
        }
    }
}
