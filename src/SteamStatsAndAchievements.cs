/*
 * Advances an achievement's Steam stat and unlocks it once the stat reaches max_progress, then
 * calls StoreStats so the change is sent to Steam.
 */
using UnityEngine;

using Steamworks;

public static class SteamStatsAndAchievements
{

    static CGameID m_GameID;

    public static void SetAchiv(AchievementData achiv)
    {
        
        // The getter reads the stat from Steam and the setter writes the incremented value; e.g. a
        // young_explorer stat of 2 becomes 3, meeting its target of 3 and unlocking it.
        achiv.current_progress++;
        if (achiv.current_progress >= achiv.max_progress)
        {
            UnlockAchievement(achiv);
        }
        else
        {
            SteamUserStats.StoreStats();

        }
    }

    public static void SetAchiv(AchievementData achiv, int addProgress)
    {

        achiv.current_progress += addProgress;
        if (achiv.current_progress >= achiv.max_progress)
        {
            UnlockAchievement(achiv);
        }
        else
        {
            SteamUserStats.StoreStats();

        }
    }

    static void UnlockAchievement(AchievementData achiv)
    {
        SteamUserStats.SetAchievement(achiv.id); ;
        SteamUserStats.StoreStats();

        return;
    }

    private static void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        // We may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // A max progress of 0 marks an unlock notice; otherwise the callback reports progress
            // toward the target.
            if (pCallback.m_nMaxProgress == 0)
            {
               Debug.LogError("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            }
            else
            {
                Debug.LogError("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }










}
