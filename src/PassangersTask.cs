/*
 * A passenger mission. It counts EventSignal.PassengerTick events, stores the count under
 * "PassMission", and pays Gold once the count exceeds PassForWin. Start copies PassForWin from the
 * stored goal, and KoefActive sets it again from Koef three seconds later. KoefActive runs even
 * when no mission is recorded. OnDisable removes the listener, and only SubscribeMission adds it
 * back.
 */
using UnityEngine;

public class PassangersTask : BaseTask
{
    [Header("Текущий счет:")]
    public int PassangerCount;

    [Header("Условие для прохождения миссии:")]
    public int PassForWin;

    // Use this for initialization
    void Start()
    {
        if (HasMission(id))
        {
            Koef = GetMissionParams(id);
            // Writes the goal to "KoefPass" and reads it straight back, so PassForWin equals Koef
            // at this point.
            PlayerPrefsHelper.SetInt("KoefPass", GetMissionParams(id));
            PassForWin = PlayerPrefsHelper.GetInt("KoefPass", 0);
            StartLoc();
            PassangerCount = PlayerPrefsHelper.GetInt("PassMission", 0);
        }

        // Invoke calls by name, so renaming KoefActive breaks this delayed call.
        Invoke("KoefActive", 3);
    }

    //Эмуляция задержки выполнения задания. То есть нельзя выполнить их сразу при выборе
    void KoefActive()
    {
        PlayerPrefsHelper.SetInt("KoefPass", Koef);
        PassForWin = Koef;
    }

    /// <summary>
    /// Подписка на событие
    /// </summary>
    public override void SubscribeMission()
    {
        if (Done)
        {
            return;
        }
        base.SubscribeMission();
        EventAgregator.AddListener(EventSignal.PassengerTick, CheckTrip);
    }

    //проверка, если кол-во перевезенных больше чем нужно, задание выполнено, можно выдаавть награды
    void CheckTrip()
    {
        PassangerCount++;
        PlayerPrefsHelper.SetInt("PassMission", PassangerCount);
        
        // The test is strictly greater: with PassForWin 10, the eleventh tick completes the
        // mission.
        if (PassangerCount > PassForWin)
        {
            CDebug.Log("Задание выполнено.");

            Done = true;

            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener(EventSignal.PassengerTick, CheckTrip);
            SoundPlayer.Instance.Play("DailyMission");
            AnalyticsGame.TaskPassengersDone();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);

        PlayerPrefsHelper.DeleteKey("PassMission");
    }

    private void OnDisable()
    {
        // Because of this, the mission counts only while this object is enabled and subscribed.
        EventAgregator.RemoveListener(EventSignal.PassengerTick, CheckTrip);
    }
}
