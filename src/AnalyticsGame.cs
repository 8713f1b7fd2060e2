/*
 * Analytics event senders: each public method is a one-line call into one of two private Send
 * overloads, which build the optional parameter dictionary and hand it to Unity Analytics. The
 * event name and the keys are string literals in each method, so renaming a method does not rename
 * the event it sends.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// The game's analytics events; each is passed on to Analytics.CustomEvent under its method's name,
/// with its values.
/// </summary>
public static class AnalyticsGame
{
    /// <summary>
    /// With no key, the event goes out with null data and carries only its name. With a key, it
    /// gets a one-entry dictionary, so SelectMode(2) sends "SelectMode" with {"mode": 2}. A null
    /// value under a key is still sent as an entry.
    /// </summary>
    static void Send(string name, string key = null, object value = null)
    {
        Analytics.CustomEvent(name, key == null ? null : new Dictionary<string, object> { { key, value } });
    }

    /// <summary>
    /// SessionLevel and SessionLevelFail use this overload, so SessionLevel(120, 3) sends {"time":
    /// 120, "line": 3}. The two keys must differ, because the collection initializer calls
    /// Dictionary.Add, which throws on a duplicate key.
    /// </summary>
    static void Send(string name, string key1, object value1, string key2, object value2)
    {
        Analytics.CustomEvent(name, new Dictionary<string, object> { { key1, value1 }, { key2, value2 } });
    }

    public static void StartApp() { Send("StartApp"); }
    public static void LoadScene() { Send("LoadScene"); }
    public static void SettingsClick() { Send("SettingsClick"); }
    /// <summary>
    /// Quality and density go out as the strings passed in. The Select* events below send their
    /// int, boxed as object in the dictionary.
    /// </summary>
    public static void SetQuality(string quality) { Send("SetQuality", "quality", quality); }
    public static void SetPassDensity(string density) { Send("SetPassDensity", "density", density); }
    public static void SelectMode(int mode) { Send("SelectMode", "mode", mode); }
    public static void SelectTrain(int train) { Send("SelectTrain", "train", train); }
    public static void SelectLine(int line) { Send("SelectLine", "line", line); }
    public static void SelectViewMenu(int view) { Send("SelectViewMenu", "view", view); }
    public static void StartLevel(int line) { Send("StartLevel", "line", line); }
    public static void SessionLevel(int time, int line) { Send("SessionLevel", "time", time, "line", line); }
    public static void SessionLevelFail(int time, int line) { Send("SessionLevelFail", "time", time, "line", line); }
    public static void Replay() { Send("Replay"); }
    public static void StationEnter(string station) { Send("StationEnter", "station", station); }
    public static void LevelMachinist() { Send("LevelMachinist"); }

    /// <summary>
    /// From here to the end, every event except ShopPack carries no values, only its name.
    /// </summary>
    public static void Profile() { Send("Profile"); }
    public static void ProfileNameSet() { Send("ProfileNameSet"); }
    public static void OpenStatistic() { Send("OpenStatistic"); }
    public static void OpenShelude() { Send("OpenShelude"); }
    public static void FaceBook() { Send("FaceBook"); }

    public static void ControlCamera() { Send("ControlCamera"); }
    public static void ControlDoor() { Send("ControlDoor"); }
    public static void ControlHeadLight() { Send("ControlHeadLight"); }
    public static void ControlHorn() { Send("ControlHorn"); }
    public static void ControlLight() { Send("ControlLight"); }
    public static void ControlMic() { Send("ControlMic"); }
    public static void ControlMicRec() { Send("ControlMicRec"); }

    public static void BonusGoodStop() { Send("BonusGoodStop"); }
    public static void BonusNormStop() { Send("BonusNormStop"); }
    public static void TicketSkip() { Send("TicketSkip"); }
    public static void TicketSpeed() { Send("TicketSpeed"); }
    public static void TicketWrongStop() { Send("TicketWrongStop"); }

    public static void TaskHorn() { Send("TaskHorn"); }
    public static void TaskLine() { Send("TaskLine"); }
    public static void TaskNoTicket() { Send("TaskNoTicket"); }
    public static void TaskPassengersDone() { Send("TaskPassengersDone"); }
    public static void TaskSayStation() { Send("TaskSayStation"); }
    public static void TaskTrain() { Send("TaskTrain"); }
    public static void TaskTrip() { Send("TaskTrip"); }

    public static void ShowADS() { Send("ShowADS"); }
    public static void ClosedFullScreenADS() { Send("ClosedFullScreenADS"); }
    public static void BannerCrossClick() { Send("BannerCrossClick"); }
    public static void DisableAd() { Send("DisableAd"); }
    public static void PausePlease() { Send("PausePlease"); }
    public static void CancelPlease() { Send("CancelPlease"); }
    public static void Reward_video_Open() { Send("Reward_video_Open"); }
    public static void Reward_video_Show() { Send("Reward_video_Show"); }
    public static void Reward_video_Success() { Send("Reward_video_Success"); }

    public static void ShopAds() { Send("ShopAds"); }
    /// <summary>
    /// ShopPack is the only event in its group with a value, so ShopPack(2) sends {"pack": 2}.
    /// </summary>
    public static void ShopPack(int pack) { Send("ShopPack", "pack", pack); }
    public static void ShopPackTrains() { Send("ShopPackTrains"); }
    public static void SuccessInAppBuy() { Send("SuccessInAppBuy"); }
    public static void FailInAppBuy() { Send("FailInAppBuy"); }
}
