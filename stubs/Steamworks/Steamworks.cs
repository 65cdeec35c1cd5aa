// Stand-in for Steamworks.NET as a local sign-in service: the user comes from settings, achievements and stats are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
        public static explicit operator AppId_t(uint value) => new AppId_t(value);
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public override string ToString() => m_SteamID.ToString();
    }

    public static class SteamAPI
    {
        // The signed-in user is read from these environment variables, with fixed defaults.
        const string UserIdVariable = "STEAM_USER_ID";
        const string PersonaNameVariable = "STEAM_PERSONA_NAME";
        const ulong DefaultUserId = 76561190000000001UL;
        const string DefaultPersonaName = "Player";

        internal static bool Initialized { get; private set; }
        internal static CSteamID User { get; private set; }
        internal static string PersonaName { get; private set; } = "";

        // The licence check: always answers that the game must be started again through the Steam client.
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID) => true;

        /// <summary>
        /// Steamworks.NET's Init fails when no Steam client is running. This one never looks for a
        /// client and fails only on an unusable id.
        /// </summary>
        public static bool Init()
        {
            string id = Environment.GetEnvironmentVariable(UserIdVariable);
            if (string.IsNullOrEmpty(id)) User = new CSteamID(DefaultUserId);
            else if (ulong.TryParse(id, out ulong parsed) && parsed != 0) User = new CSteamID(parsed);
            else
            {
                Debug.LogWarning($"[Steamworks] {UserIdVariable} is not a Steam id: {id}");
                return false;
            }
            string persona = Environment.GetEnvironmentVariable(PersonaNameVariable);
            PersonaName = string.IsNullOrEmpty(persona) ? DefaultPersonaName : persona;
            Initialized = true;
            return true;
        }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => SteamAPI.Initialized ? SteamAPI.User : default;
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() => SteamAPI.Initialized ? SteamAPI.PersonaName : "";

        public static void ActivateGameOverlay(string pchDialog)
        {
            if (SteamAPI.Initialized) Debug.Log($"[Steamworks] Overlay opened: {pchDialog}");
        }
    }

    public static class SteamUtils
    {
        /// <summary>
        /// Reads the local clock, whereas Steam answers with its servers' time.
        /// </summary>
        public static uint GetServerRealTime() => (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> s_Achievements = new HashSet<string>();
        static readonly Dictionary<string, int> s_IntStats = new Dictionary<string, int>();
        static readonly Dictionary<string, float> s_FloatStats = new Dictionary<string, float>();

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = SteamAPI.Initialized && s_Achievements.Contains(pchName);
            return SteamAPI.Initialized;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(pchName)) return false;
            s_Achievements.Add(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(pchName)) return false;
            s_Achievements.Remove(pchName);
            return true;
        }

        // Only shows a progress pop-up; nothing is recorded.
        public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
        {
            if (!SteamAPI.Initialized || s_Achievements.Contains(pchName)) return false;
            Debug.Log($"[Steamworks] Achievement progress {pchName}: {nCurProgress}/{nMaxProgress}");
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(pchName)) return false;
            s_IntStats[pchName] = nData;
            return true;
        }

        public static bool SetStat(string pchName, float fData)
        {
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(pchName)) return false;
            s_FloatStats[pchName] = fData;
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (!SteamAPI.Initialized) return false;
            s_IntStats.Clear();
            s_FloatStats.Clear();
            if (bAchievementsToo) s_Achievements.Clear();
            return true;
        }

        // The values are kept in memory, so storing them has nothing more to send.
        public static bool StoreStats() => SteamAPI.Initialized;
    }
}
