using UnityEngine;

/// <summary>
/// Completes when the current spawner index plus one equals Koef; it checks once when subscribing
/// and never listens for changes.
/// </summary>
public class SelectLineTask : BaseTask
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
    /// Подпись на событие изменения линии
    /// </summary>
    public override void SubscribeMission()
    {
        if (Done)
        {
            return;
        }
        base.SubscribeMission();
        CheckNumLine();
    }

    /// <summary>
    /// если кол-во спавнеров равно тому, что в задании, задание выполнено
    /// </summary>
    void CheckNumLine()
    {
        Debug.LogError(TrainSpawnManager.currentSpawner);
        // The index starts at zero, so a Koef of 2 means the second line.
        if ((TrainSpawnManager.currentSpawner + 1) == Koef)
        {
            CDebug.Log("Задание выполнено.");
            
            Done = true;

            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            SoundPlayer.Instance.Play("DailyMission");
            AnalyticsGame.TaskLine();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);
    }
}
