/*
 * Reads each row of the achievement CSV config into an AchievementVO keyed by its id, gives editor
 * items a "title(icon)" label, and lists every loaded entry as a popup choice for picking an
 * achievement by id.
 */
using System.Collections.Generic;

public class AchievementCfg : CSVConfig<AchievementVO, AchievementCfg>,IConfigView
{
    public AchievementCfg() : base("Config/achievement")
    {

    }

    protected override AchievementVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        AchievementVO vo = new AchievementVO();
        vo.id = data.GetString("id");
        vo.title = data.GetString("title");
        vo.icon = data.GetString("icon");
        vo.lockDesc = data.GetString("lockDesc");
        vo.unlockDesc = data.GetString("unlockDesc");
        vo.totalCount = data.GetInt("totalCount");
        vo.type = data.GetIntEnum<AchievementType>("type");
        // The row's id is also the lookup key, so the id column is what identifies a record.
        key = vo.id;
        return vo;
    }


    protected override void OnProviderEditorItemHandle(global::ConfigEditorItem editorItem, AchievementVO vo)
    {
        editorItem.displayName = string.Format("{0}({1})", vo.title, vo.icon);
    }

    public List<PopUpDataCollection> SelectionIds
    {
        get
        {
            var result = new List<PopUpDataCollection>();
            foreach (var item in GetConfigList())
            {
                // The label shows both id and title, e.g. "a1(First Win)", while the stored value
                // is the bare id.
                result.Add(new PopUpDataCollection()
                {
                    guiLabel = item.id + "(" + item.title + ")",
                    stringValue = item.id
                });
            }
            return result;
        }
    }

}
