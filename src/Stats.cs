using UnityEngine;

/// <summary>
/// The player's profile. Every value is kept through PlayerPrefsHelper, so it lasts from one start
/// to the next; a fresh profile reads the defaults written here.
/// </summary>
public static class Stats
{
    /// <summary>
    /// Values of GetModeGame: 0 VR, 1 standard, 2 panorama. No menu sets Bonus.
    /// </summary>
    public enum gameMode
    {
        VR,
        Standart,
        Panorama,
        Bonus
    }

    /// <summary>
    /// Fines taken off the end-of-run score per ticket, in experience and in silver.
    /// </summary>
    public const int TicketScore = 5;

    /// <summary>
    /// Top speed in km/h of a train without damage; damage is counted in km/h off it.
    /// </summary>
    const float TopSpeed = 80f;

    public static int Gold
    {
        get { return PlayerPrefsHelper.GetInt("gold", 0); }
        set { PlayerPrefsHelper.SetInt("gold", value); }
    }

    public static int Silver
    {
        get { return PlayerPrefsHelper.GetInt("silver", 0); }
        set { PlayerPrefsHelper.SetInt("silver", value); }
    }

    public static int Exp
    {
        get { return PlayerPrefsHelper.GetInt("exp", 0); }
        set { PlayerPrefsHelper.SetInt("exp", value); }
    }

    /// <summary>
    /// Zero-based; the views show Level + 1.
    /// </summary>
    public static int Level
    {
        get { return PlayerPrefsHelper.GetInt("lvlP", 0); }
        set { PlayerPrefsHelper.SetInt("lvlP", value); }
    }

    public static int Trips
    {
        get { return PlayerPrefsHelper.GetInt("trips", 0); }
        set { PlayerPrefsHelper.SetInt("trips", value); }
    }

    public static int Passangers
    {
        get { return PlayerPrefsHelper.GetInt("passengers", 0); }
        set { PlayerPrefsHelper.SetInt("passengers", value); }
    }

    public static int Tickets
    {
        get { return PlayerPrefsHelper.GetInt("tickets", 0); }
        set { PlayerPrefsHelper.SetInt("tickets", value); }
    }

    /// <summary>
    /// Average passenger mood of the last run, in percent.
    /// </summary>
    public static float MainPassMood
    {
        get { return PlayerPrefsHelper.GetFloat("MainPassMood", 0f); }
        set { PlayerPrefsHelper.SetFloat("MainPassMood", value); }
    }

    public static string NamePlayer
    {
        get { return PlayerPrefsHelper.GetString("namePlayer", "Player"); }
        set { PlayerPrefsHelper.SetString("namePlayer", value); }
    }

    public static bool needTutor
    {
        get { return PlayerPrefsHelper.GetBool("needTutor", false); }
        set { PlayerPrefsHelper.SetBool("needTutor", value); }
    }

    /// <summary>
    /// Set when a run on line 2, 3 or 4 starts; the same flags open those lines (IsLevelAvailable).
    /// </summary>
    public static int MapAccess2 { set { PlayerPrefsHelper.SetInt("MapAccess2", value); } }
    public static int MapAccess3 { set { PlayerPrefsHelper.SetInt("MapAccess3", value); } }
    public static int MapAccess4 { set { PlayerPrefsHelper.SetInt("MapAccess4", value); } }

    /// <summary>
    /// Trains bought by index (older saves) and by asset name share one key per train; index 0 is
    /// the starting train, owned on a fresh profile.
    /// </summary>
    public static void BuyTrain(int index)
    {
        BuyTrain(index.ToString());
    }

    public static void BuyTrain(string name)
    {
        PlayerPrefsHelper.SetBool("TrainBuyed" + name, true);
    }

    public static bool IsTrainBuyed(int index)
    {
        return index == 0 || IsTrainBuyed(index.ToString());
    }

    public static bool IsTrainBuyed(string name)
    {
        return PlayerPrefsHelper.GetBool("TrainBuyed" + name, false);
    }

    /// <summary>
    /// The depot's open trains are the trains bought by index.
    /// </summary>
    public static bool IsTrainAvailable(int index)
    {
        return IsTrainBuyed(index);
    }

    public static void MakeTrainAvailable(int index)
    {
        BuyTrain(index);
    }

    /// <summary>
    /// Line 0 is always open; line i opens with MapAccess(i + 1).
    /// </summary>
    public static bool IsLevelAvailable(int index)
    {
        return index == 0 || PlayerPrefsHelper.GetInt("MapAccess" + (index + 1), 0) == 1;
    }

    public static void MakeLevelAvailable(int index)
    {
        PlayerPrefsHelper.SetInt("MapAccess" + (index + 1), 1);
    }

    /// <summary>
    /// The chosen train's name; an unset profile has the first train of TrainSpawnManager's list.
    /// </summary>
    public static string GetGameTrain()
    {
        return PlayerPrefsHelper.GetString("GameTrain", "81-714.1");
    }

    public static void SetGameTrain(string name)
    {
        PlayerPrefsHelper.SetString("GameTrain", name);
    }

    /// <summary>
    /// "StandartSpeed" (one lever) or "GradSpeed" (notches).
    /// </summary>
    public static string GetTypeSpeed()
    {
        return PlayerPrefsHelper.GetString("TypeSpeed", "StandartSpeed");
    }

    public static void SetTypeSpeed(string type)
    {
        PlayerPrefsHelper.SetString("TypeSpeed", type);
    }

    /// <summary>
    /// 1 for km/h, 1.65f for mph.
    /// </summary>
    public static float GetMetric()
    {
        return PlayerPrefsHelper.GetFloat("Metric", 1f);
    }

    public static void SetMetric(bool kmh)
    {
        PlayerPrefsHelper.SetFloat("Metric", kmh ? 1f : 1.65f);
    }

    /// <summary>
    /// A LighteningModes name.
    /// </summary>
    public static string GetLightingMode()
    {
        return PlayerPrefsHelper.GetString("LightingMode", LighteningModes.Basic.ToString());
    }

    public static void SetLightingMode(string mode)
    {
        PlayerPrefsHelper.SetString("LightingMode", mode);
    }

    /// <summary>
    /// "male" or "female".
    /// </summary>
    public static string GetInformatorVoice()
    {
        return PlayerPrefsHelper.GetString("InformatorVoice", "male");
    }

    public static void SetInformatorVoice(string voice)
    {
        PlayerPrefsHelper.SetString("InformatorVoice", voice);
    }

    /// <summary>
    /// A gameMode value; standard until the player picks another.
    /// </summary>
    public static int GetModeGame()
    {
        return PlayerPrefsHelper.GetInt("ModeGame", (int)gameMode.Standart);
    }

    public static void SetModeGame(int mode)
    {
        PlayerPrefsHelper.SetInt("ModeGame", mode);
    }

    /// <summary>
    /// Index of the train's paint slot; 0 is its own paint.
    /// </summary>
    public static int GetColorTrain(string name)
    {
        return PlayerPrefsHelper.GetInt("ColorTrain" + name, 0);
    }

    public static void SetColorTrain(string name, int slot)
    {
        PlayerPrefsHelper.SetInt("ColorTrain" + name, slot);
    }

    /// <summary>
    /// Damage in km/h taken off the train's top speed.
    /// </summary>
    public static float GetDamageTrain(string name)
    {
        return PlayerPrefsHelper.GetFloat("DamageTrain" + name, 0f);
    }

    public static void SetDamageTrain(string name, float damage)
    {
        PlayerPrefsHelper.SetFloat("DamageTrain" + name, damage);
    }

    public static void ResetDamageTrain(string name)
    {
        SetDamageTrain(name, 0f);
    }

    /// <summary>
    /// Set when damage left the train too slow to run.
    /// </summary>
    public static bool GetDamaged(string name)
    {
        return PlayerPrefsHelper.GetBool("Damaged" + name, false);
    }

    public static void SetDamaged(string name, bool damaged)
    {
        PlayerPrefsHelper.SetBool("Damaged" + name, damaged);
    }

    public static void SetRepair(string name, bool repairing)
    {
        PlayerPrefsHelper.SetBool("Repair" + name, repairing);
    }

    /// <summary>
    /// Whether the train's repair timer runs.
    /// </summary>
    public static bool RepairProccess(string name)
    {
        return PlayerPrefsHelper.GetBool("Repair" + name, false);
    }

    /// <summary>
    /// Top speed in m/s: the top speed less the damage.
    /// </summary>
    public static float GetSpeedTrain(string name)
    {
        return (TopSpeed - GetDamageTrain(name)) / 3.6f;
    }

    /// <summary>
    /// The top speed comes back with the damage gone.
    /// </summary>
    public static void ResetMaxSpeed(string name)
    {
        ResetDamageTrain(name);
    }

    /// <summary>
    /// Experience per passenger carried.
    /// </summary>
    public static int GetBalanceExp()
    {
        return 8;
    }

    /// <summary>
    /// Silver per passenger carried.
    /// </summary>
    public static int GetBalanceSilver()
    {
        return 1;
    }

    /// <summary>
    /// Seven-day series "DayTrips", "DayTickets" and "DayMood", day 0..6.
    /// </summary>
    public static float GetDayGraph(string series, int day)
    {
        return PlayerPrefsHelper.GetFloat(series + day, 0f);
    }

    public static void SetDayGraph(string series, int day, float value)
    {
        PlayerPrefsHelper.SetFloat(series + day, value);
    }

    public static void ResetDayGraph(string series, int day, float value)
    {
        SetDayGraph(series, day, value);
    }

    /// <summary>
    /// Highest day of the week in series 0 mood, 1 trips, 2 tickets.
    /// </summary>
    public static float MaxWeek(int series)
    {
        string name = series == 0 ? "DayMood" : series == 1 ? "DayTrips" : "DayTickets";
        float max = 0f;
        for (int day = 0; day < 7; day++)
            max = Mathf.Max(max, GetDayGraph(name, day));
        return max;
    }
}
