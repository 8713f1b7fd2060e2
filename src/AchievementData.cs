/*
 * Holds one achievement's id, the Steam stat that counts toward it and the target count; reading
 * or writing current_progress goes straight to Steam stats, and _curentProgress only keeps the
 * last value read.
 */
using Steamworks;
using UnityEngine;

public class AchievementData
{
  public string  id;
   public string statsId;
   public int max_progress;
   int _curentProgress;

    public AchievementData(string id, string statsId, int max_progress, int current_progress)
    {
        this.id = id;
        this.statsId = statsId;
        this.max_progress = max_progress;
        this._curentProgress = current_progress;
    }

    public int current_progress
    {
        
        get { SteamUserStats.GetStat(statsId, out _curentProgress); return _curentProgress; }
        set { SteamUserStats.SetStat(statsId, value); }
    }

}
