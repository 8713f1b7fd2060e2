using UnityEngine;

/// <summary>
/// Counts "MoreTrips" events; the count persists under "TripsMission" after each event.
/// </summary>
public class MoreTripsTask : BaseTask {

    public int TripCount;

	// Use this for initialization
	void Start ()
    {
        if (!HasMission(id))
        {
            return;
        }
        Koef = GetMissionParams(id);

        StartLoc();
        TripCount = PlayerPrefsHelper.GetInt("TripsMission", 0);
    }

    public override void SubscribeMission()
    {
        if (Done)
        {
            return;
        }

        base.SubscribeMission();

        EventAgregator.AddListener("MoreTrips", CheckTrip);
    }

    /// <summary>
    /// Если набрали определенно количество поездок, объявляем задание выполенным
    /// </summary>
    void CheckTrip()
    {
        TripCount++;
        PlayerPrefsHelper.SetInt("TripsMission", TripCount);

        // The listener is removed on success, so this branch runs once per subscription.
        if(TripCount >= Koef)
        {
            CDebug.Log("Задание выполнено.");

            Done = true;

            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("MoreTrips", CheckTrip);
            SoundPlayer.Instance.Play("DailyMission");
            AnalyticsGame.TaskTrip();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);
        PlayerPrefsHelper.DeleteKey("TripsMission");
    }
}
