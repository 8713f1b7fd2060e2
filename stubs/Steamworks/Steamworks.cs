// Stand-in for Steamworks.NET (the Steam client API for Unity): SteamUserStats keeps the stats and
// achievements in memory for as long as the player runs (a new start begins empty) and, where Steam
// shows a newly unlocked achievement once it is stored, logs it; there is no Steam client here, so
// the user's Steam ID is 0.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        static readonly HashSet<string> achievements = new HashSet<string>();
        static readonly List<string> unlocked = new List<string>();
        internal static void Clear() { stats.Clear(); achievements.Clear(); unlocked.Clear(); }

        public static bool GetStat(string pchName, out int pData) => stats.TryGetValue(pchName, out pData);
        public static bool SetStat(string pchName, int nData) { stats[pchName] = nData; return true; }
        public static bool SetAchievement(string pchName) { if (achievements.Add(pchName)) unlocked.Add(pchName); return true; }
        /// <summary>Not called by the game: how a test reads an unlocked achievement.</summary>
        public static bool GetAchievement(string pchName, out bool pbAchieved) { pbAchieved = achievements.Contains(pchName); return true; }
        /// <summary>Uploads the stats and achievements; kept in memory, they are already stored. Each achievement newly unlocked since the last upload is shown (logged) once.</summary>
        public static bool StoreStats()
        {
            foreach (string name in unlocked)
                UnityEngine.Debug.Log("Steam: achievement unlocked: " + name);
            unlocked.Clear();
            return true;
        }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public override string ToString() => m_SteamID.ToString();
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => new CSteamID();
    }

    public struct CGameID
    {
        public ulong m_GameID;
        public static explicit operator ulong(CGameID id) => id.m_GameID;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }
}
