/*
 * Returns true only if every listed achievement is unlocked. It stops at the first locked one, and
 * an empty list returns true.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SocialManagerExtension
{
    public static bool IsAchievementAllUnlocked(this SocialManager manager, List<string> achievementIds)
    {
        foreach (var achievementId in achievementIds)
        {
            if (manager.IsAchievementUnlocked(achievementId) == false) return false;
        }

        return true;
    }
}
