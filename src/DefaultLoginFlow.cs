/*
 * Logs in by loading save files from disk in one sequence: the main save, and when slots are
 * enabled also a settings file and a slot description file, each name suffixed with the user id if
 * one is given. Each save object is registered with Visitor before loading starts. A completed
 * sequence installs a default social platform if none is active and then reports success; a failed
 * one passes its reason on as a login failure.
 */
using PrineBex;

public class DefaultLoginFlow : BaseLoginFlow
{
    protected override void OnLoginHandle()
    {
        StartLoadSaveData(Visitor.Settings.gameSetting.defaultUserId);
    }

    protected void StartLoadSaveData(string userId = "")
    {
        SequenceAction sequenceAction = new SequenceAction();
        BaseSaveData mainSaveData = CreateSaveData(ExchangeFileName(SaveFileName, userId), mainSlot: true);
        Visitor.SaveData.Default = mainSaveData;
        sequenceAction.AddAction(new LoadSaveDataAction(mainSaveData));
        if (IsEnableSlot)
        {
            BaseSaveData settingsSaveData = CreateSaveData(ExchangeFileName("settings", userId), mainSlot: false);
            Visitor.SaveData.Global = settingsSaveData;
            sequenceAction.AddAction(new LoadSaveDataAction(settingsSaveData));
            BaseSaveData slotDescriptionSaveData = CreateSaveData(ExchangeFileName("slotDescription", userId), mainSlot: false);
            Visitor.SaveSlot.Init(slotDescriptionSaveData);
            sequenceAction.AddAction(new LoadSaveDataAction(slotDescriptionSaveData));
        }
        // Each outcome handler clears every listener on the sequence after handling it.
        sequenceAction.AddListener("COMPLETE", new EventHandle(delegate
        {
            LoadDataSuccessHandle();
            sequenceAction.RemoveAllEvent();
        }));
        sequenceAction.AddListener("FAIL", new EventHandle<string>(delegate (string reason)
        {
            LoadDataFailHandle(reason);
            sequenceAction.RemoveAllEvent();
        }));
        sequenceAction.Start();
    }

    protected string ExchangeFileName(string fileName, string userId = "")
    {
        // With userId "42", "savedata" becomes "savedata_42"; a null or empty userId keeps the
        // plain name.
        if (!string.IsNullOrEmpty(userId))
        {
            return fileName + "_" + userId;
        }
        return fileName;
    }

    private void LoadDataSuccessHandle()
    {
        OnLoadDataSuccessHandle();
    }

    private void LoadDataFailHandle(string reason)
    {
        LoginFailHandle(reason);
    }

    protected virtual void OnLoadDataSuccessHandle()
    {
        if (Visitor.Social.ActivePlatform == null)
        {
            // The callback passed here is null, so the success report below does not wait for
            // platform initialization.
            Visitor.Social.Init(new DefaultSocialPlatform(), null);
        }
        LoginSuccessHandle();
    }

    protected virtual PrineBex.BaseSaveData CreateSaveData(string fileName, bool mainSlot)
    {
        // Only the main save gets a setting, with auto backup turned on; the settings and slot
        // description saves get null.
        SaveSettingForFile setting = ((!mainSlot) ? null : new SaveSettingForFile{autoBackup = true});
        return new PrineBex.SaveDataForFile(string.Empty, SaveFolderPath, fileName, setting);
    }

    protected virtual string SaveFolderPath => Visitor.SaveData.DefaultSaveFolderPath;

    protected virtual string SaveFileName => "savedata";
}
