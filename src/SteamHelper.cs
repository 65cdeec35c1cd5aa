/*
 * Wraps Steamworks.NET calls for achievements, stats and user info behind a lazily created
 * singleton. Most members first check SteamManager.Initialized and return, or give 0 or an empty
 * string, when Steam is not up. Unlocking, clearing and setting a stat are each followed by
 * StoreStats so the change is uploaded.
 */
using UnityEngine;
using Steamworks;

public class SteamHelper
{
    private static SteamHelper instance;
    public static SteamHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SteamHelper();
            }
            return instance;
        }
    }


    /// = Achievement Pannel ==============================

    public void ShowAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
    {
        if (!SteamInitialized)
        {
            return;
        }
        // Only shows Steam's progress popup; nothing is stored or uploaded here.
        SteamUserStats.IndicateAchievementProgress(pchName, nCurProgress, nMaxProgress);
    }

    public void UnlockAchievement(string pchName)
    {
        if (!SteamInitialized)
        {
            return;
        }
        SteamUserStats.SetAchievement(pchName);
        SynsWithSteamServer();
    }

    public void CleanAchievement(string pchName)
    {
        if (!SteamInitialized)
        {
            return;
        }
        SteamUserStats.ClearAchievement(pchName);
        SynsWithSteamServer();
    }

    public void SetStat(string pchName, float fData)
    {
        if (!SteamInitialized)
        {
            return;
        }
        SteamUserStats.SetStat(pchName, fData);
        SynsWithSteamServer();
    }

    public void SetStat(string pchName, int nData)
    {
        if (!SteamInitialized)
        {
            return;
        }
        SteamUserStats.SetStat(pchName, nData);
        SynsWithSteamServer();
    }

    public void ResetAllStats(bool bAchievementsToo)
    {
        SteamUserStats.ResetAllStats(bAchievementsToo);
    }

    public void OpenAchievementWindow()
    {
        if (!SteamInitialized)
        {
            return;
        }
        // Opens the Steam overlay on its achievements page.
        SteamFriends.ActivateGameOverlay("Achievements");
    }

    private void SynsWithSteamServer()
    {
        // Sends locally changed stats and achievements to the Steam server; SetAchievement,
        // ClearAchievement and SetStat by themselves change only the client's copy.
        SteamUserStats.StoreStats();
    }

    /// = Steam Info =============================

    public uint ServerRealTime
    {
        get
        {
            if (!SteamInitialized)
            {
                return 0;
            }
            // Unix time in seconds from Steam's servers, or 0 before Steam is initialized.
            return SteamUtils.GetServerRealTime();
        }
    }

    public string SteamUserId
    {
        get
        {
            if (!SteamInitialized)
            {
                return "";
            }
            CSteamID curSteamId = SteamId;
            // Returns the 64-bit Steam ID as a decimal string.
            return curSteamId.m_SteamID.ToString();
        }
    }

    public CSteamID SteamId => SteamUser.GetSteamID();

    public string SteamUserName
    {
        get
        {
            if (!SteamInitialized)
            {
                return "";
            }
            return SteamFriends.GetPersonaName();
        }
    }

    public static bool SteamInitialized => SteamManager.Initialized;
}
