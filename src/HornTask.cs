/*
 * A horn mission. After SubscribeMission it counts "Horn" events and stores the count under
 * "HornsMission", so progress survives restarts. It pays Gold silver once the count reaches the
 * goal Koef. Start loads the goal and the count only when the mission is recorded, and
 * ResetMission also deletes the count.
 */
using UnityEngine;

public class HornTask : BaseTask {

    public int NumHorns = 5;

	// Use this for initialization
	void Start ()
    {
        if (!HasMission(id))
        {
            return;
        }
        Koef = GetMissionParams(id);
        StartLoc();
        // The inspector default of 5 is replaced by the stored count, which is 0 when none is
        // stored.
        NumHorns = PlayerPrefsHelper.GetInt("HornsMission", 0);
    }

    //Подпись на событие, проверка, не выполнено ли уже задание
    public override void SubscribeMission()
    {
        if (Done)
        {
            return;
        }

        base.SubscribeMission();

        EventAgregator.AddListener("Horn", CheckHorn);
    }

    //Функция, проверка количества нажатий
    void CheckHorn()
    {
        NumHorns++;
        PlayerPrefsHelper.SetInt("HornsMission", NumHorns);
        // With Koef 3 the third horn completes the mission; the count restarts at 0 and the
        // listener is removed, so later horns are ignored.
        if (NumHorns >= Koef && !Done)
        {
            NumHorns = 0;
            Done = true;
            Stats.Silver += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("Horn", CheckHorn);
            SoundPlayer.Instance.Play("DailyMission");
            CDebug.Log("Задание выполнено.");
            AnalyticsGame.TaskHorn();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);

        PlayerPrefsHelper.DeleteKey("HornsMission");
    }
}
