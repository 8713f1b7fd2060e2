/*
 * A train choice mission. It checks once, when SubscribeMission runs, whether the current train
 * prefab index plus one equals the goal Koef; if so, it marks the mission done and pays Gold. It
 * listens to no events, so a later train change is not counted until SubscribeMission runs again.
 */
using UnityEngine;

public class SelectTrainTask : BaseTask
{
    // Use this for initialization
    void Start()
    {
        if (!HasMission(id))
        {
            return;
        }
        Koef = GetMissionParams(id);
        StartLoc();
    }
    /// <summary>
    /// Метод для подписки на событие
    /// </summary>
    public override void SubscribeMission()
    {
        if (Done)
        {
            return;
        }
        base.SubscribeMission();
        CheckNumTrain();
    }

    //Проверка
    void CheckNumTrain()
    {
        // currentPrefab counts from zero: Koef 3 matches index 2.
        if ((TrainSpawnManager.currentPrefab + 1) == Koef)
        {
            CDebug.Log("Задание выполнено.");

            Done = true;

            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            SoundPlayer.Instance.Play("DailyMission");
            AnalyticsGame.TaskTrain();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);
    }
}
