using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns one task row per mission into a scroll list; Instance holds whichever spawner woke last.
/// </summary>
public class TaskScrollSpawner : MonoBehaviour
{
    public static TaskScrollSpawner Instance;

    [Header("Что спауним:")]
    public GameObject TaskPrefab;

    [Header("Тестовый спаун:")]
    public int TestNum;

    [Header("Где спауним:")]
    public GameObject Target;

    private void Awake()
    {
        Instance = this;
        // The missions under the spawner that have none yet are given one (its goal) before their
        // own Start reads it.
        foreach (var task in GetComponentsInChildren<BaseTask>(true))
            if (!task.HasMission(task.id)) { task.SetMission(task.id); task.SetMissionParams(); }
    }

	// Use this for initialization
	IEnumerator Start ()
    {
        // The missions are daily: on the first start of a day each starts over (its count, its done
        // mark, its text) with a new goal, the day kept as DailyBonusManager keeps its own.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefsHelper.GetString("MissionsDay", string.Empty) != today)
        {
            PlayerPrefsHelper.SetString("MissionsDay", today);
            foreach (var task in GetComponentsInChildren<BaseTask>(true))
            {
                task.ResetMission(task.id);
                task.SetMission(task.id);
                task.SetMissionParams();
            }
        }
        // Once the missions have read their goals and texts (0.3 s after their Start), each counts
        // its event from here on and gets a row in the list.
        yield return new WaitForSeconds(0.5f);
        foreach (var task in GetComponentsInChildren<BaseTask>(true))
        {
            task.SubscribeMission();
            SpawnItem(task, task.id);
        }
	}

    //Метод для спавна префаба
    public void SpawnItem(BaseTask inputItem, int i)
    {
        var spawner = Instantiate(TaskPrefab);
        // worldPositionStays false keeps the prefab's own layout values under the UI parent
        // instead of converting its world position.
        spawner.transform.SetParent(Target.transform, false);

        spawner.GetComponent<itemInterfaceTask>().SetInformation(inputItem, i);
    }
}
