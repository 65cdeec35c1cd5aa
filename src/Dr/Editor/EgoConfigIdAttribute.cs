using System.Collections;
using Sirenix.OdinInspector;

namespace Dr.Editor
{
    /// <summary>
    /// 配置表的字段不允许修改，用这个属性在赋值的时候弹出下拉框选择，用于选其中一条配置的Id
    /// </summary>
    public abstract class EgoConfigIdAttribute : EgoValueDropdownAttribute
    {
        public abstract IConfig CsvConfig { get; }

        protected override IEnumerable OverrideSetValueDropdown()
        {
            return GetConfigDropdownItems(CsvConfig);
        }

        /// <summary>
        /// 获取Config的Id列表
        /// </summary>
        /// <param name="csvConfig"></param>
        /// <returns></returns>
        public static IEnumerable GetConfigDropdownItems(IConfig csvConfig)
        {
            // The first entry is always "None", so the list is never empty, even when csvConfig is
            // null.
            var dropItems = new ValueDropdownList<string>
            {
                new ValueDropdownItem<string>("None", "")
            };

            if (csvConfig == null) return dropItems;

            foreach (var item in csvConfig.EditorItems)
            {
                // Reads the public instance field named by IdName through reflection. This throws
                // if no such field exists or if it is not a string.
                var keyStr = (string) item.data.GetType().GetField(csvConfig.IdName).GetValue(item.data);
                var drop = new ValueDropdownItem<string>
                {
                    Text = item.displayName,
                    Value = keyStr
                };

                dropItems.Add(drop);
            }

            return dropItems;
        }
    }
}
