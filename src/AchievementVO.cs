/// <summary>
/// Holds one achievement record; IconPath puts the icon name under the AchievementIcon/ folder, and
/// totalCount defaults to 1.
/// </summary>
public class AchievementVO
{
    public string id;
    public string title;

    public string icon;

    public string lockDesc;

    public string unlockDesc;

    public AchievementType type;

    public string IconPath
    {
        get { return "AchievementIcon/" + icon;}
    }

    public int totalCount = 1;

}
