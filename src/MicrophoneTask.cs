/*
 * A voice mission. After SubscribeMission it counts "MicMission" events and stores the count under
 * "MicMission", so progress survives restarts. It pays Gold silver once the count reaches the goal
 * Koef. Start loads the goal and the count only when the mission is recorded, and ResetMission
 * also deletes the count.
 */
using UnityEngine;

public class MicrophoneTask : BaseTask
{
    public int NumVoices;

    // Use this for initialization
    void Start()
    {
        if (!HasMission(id))
        {
            return;
        }
        Koef = GetMissionParams(id);

        StartLoc();

        NumVoices = PlayerPrefsHelper.GetInt("MicMission", 0);
    }

    //Подпись на событие, проверка, не выполнено ли уже задание
    public override void SubscribeMission()
    {
        if (Done)
        {
            return;
        }

        base.SubscribeMission();

        EventAgregator.AddListener("MicMission", CheckMic);
    }

    //Функция, проверка количества нажатий
    void CheckMic()
    {
        NumVoices++;
        PlayerPrefsHelper.SetInt("MicMission", NumVoices);
        // For Koef 5 the fifth event pays Gold once, zeroes the count in memory and stops
        // listening; the stored count stays until ResetMission deletes it.
        if (NumVoices >= Koef && !Done)
        {
            NumVoices = 0;
            Done = true;
            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("MicMission", CheckMic);
            SoundPlayer.Instance.Play("DailyMission");
            CDebug.Log("Задание выполнено.");
            AnalyticsGame.TaskSayStation();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);

        PlayerPrefsHelper.DeleteKey("MicMission");
    }
}
