// Stand-in for the SteamManager helper that comes with Steamworks.NET: starts the Steam API once and tells whether it runs.
using Steamworks;
using UnityEngine;

public static class SteamManager
{
    public static bool Initialized { get; private set; }

    public static void Init(uint appId)
    {
        if (Initialized) return;
        Initialized = SteamAPI.Init();
        if (!Initialized) Debug.LogError($"[Steamworks.NET] SteamAPI_Init() failed for app {appId}.");
    }
}
