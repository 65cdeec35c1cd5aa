/*
 * Save settings for file-based saves, adding an auto-backup flag.
 */
using PrineBex;

public class SaveSettingForFile : PrineBex.BaseSaveSetting
{
    public bool autoBackup;
}
