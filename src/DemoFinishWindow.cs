/*
 * A window for the end of the demo. GotoMenuView fades the camera out over 0.5 s, then closes the
 * window and returns to the menu. It also holds a Steam start-up helper that returns true only
 * when SteamAPI.Init succeeds.
 */
using Steamworks;
using UnityEngine;

public class DemoFinishWindow : EgoUIWindow
{
    public static EgoWindow Instance => Visitor.Logic.Singleton<EgoWindow>("UI/DemoFinishWindow", false, null);

    public void GoToTheQuestionnaire()
    {
    }

    public void FollowUs()
    {
    }
    
    private bool InitializeSteam()
    {
        // True means Steam will relaunch the game through its client, so this process reports
        // failure.
        if (SteamAPI.RestartAppIfNecessary((AppId_t)Visitor.Settings.steamSetting.steamAppId))
        {
            return false;
        }

        try
        {
            if (SteamAPI.Init())
            {
                Debug.Log("Steam API 初始化成功");
                return true;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Steam 初始化异常: " + e.Message);
        }

        return false;
    }

    public void ReservationGame()
    {
    }
    
    public void GotoMenuView()
    {
        Visitor.CameraFade.FadeOut(0.5f,()=>
        {
            // Closing and leaving happen only after the fade ends, so the switch happens while the
            // screen is dark.
            Close(true);
            Visitor.Level.BackToMenu();
        });
    }
}
