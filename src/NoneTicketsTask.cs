using UnityEngine;

/// <summary>
/// Completes on any "MoreTrips" event that happens when the ticket count is exactly zero; Koef is
/// loaded but not checked.
/// </summary>
public class NoneTicketsTask : BaseTask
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

        // Listens to the trip event, so the ticket count is checked only when a trip ends.
        EventAgregator.AddListener("MoreTrips", CheckTickets);
    }

    /// <summary>
    /// проверка - если количество билетов равно нулю, объявляем задание выполненым
    /// </summary>
    void CheckTickets()
    {
        if (GameController.Instance.tickets == 0)
        {
            CDebug.Log("Задание выполнено.");

            Done = true;

            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("MoreTrips", CheckTickets);
            SoundPlayer.Instance.Play("DailyMission");
            AnalyticsGame.TaskNoTicket();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);
    }
}
