/*
 * Starts Steam first, then loads save data into a per-user Steam folder through the default flow,
 * and reports success once the optional Steam achievement platform finishes initializing.
 */
using PrineBex;
using System.Collections;
using UnityEngine;

public class SteamLoginFlow : DefaultLoginFlow
{
    protected override void OnLoginHandle()
    {
        Visitor.Driver.StartOneCoroutine(InitSteam());
    }

    private IEnumerator InitSteam()
    {
        SteamSetting setting = Visitor.Settings.steamSetting;

        // An appid of 0 means it is unset; the error is logged and the coroutine stops.
        if(setting.steamAppId == 0)
        {
            Debug.LogError("Steam appid未设置，请在EgoSetting.asset里进行设置!");
            yield break;
        }

        SteamManager.Init(setting.steamAppId);

        // Waits until the end of the frame before checking whether Steam initialized.
        yield return new WaitForEndOfFrame();

        if (!SteamManager.Initialized)
        {
            this.LoginFailHandle("[Steamworks.NET] SteamAPI_Init() failed!");
            yield break;
        }

        base.OnLoginHandle();
    }

    protected override void OnLoadDataSuccessHandle()
    {
        if (Visitor.Settings.steamSetting.supportAchievement)
        {
            Visitor.Social.Init(new SteamSocialPlatform(), InitFinish);
        }
        else{
            InitFinish();
        }
    }

    private void InitFinish()
    {
        LoginSuccessHandle();
    }

    protected override string SaveFolderPath {
        get {
            string id = SteamHelper.Instance.SteamUserId;
            // For user 123 the folder is persistentDataPath followed by "_Steam/123".
            return Application.persistentDataPath +"_Steam/"+ id;
        }
    }
}
