/*
 * Builds the 3D menu train models and shows the one that TrainUISpawner has selected. OnEnable
 * instantiates under PointSpawn any prefabs not yet in MenuTrains, tags each with its index, and
 * then subscribes to the UI spawner's selection event. On each selection, every model is hidden,
 * the current one is shown and sent out as "SetTrain". InvokeResult repeats the show step after
 * one second, without the message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TrainModelSpawner : MonoBehaviour {

	[Header("Порядок префабов должен совпадать с порядком префабов в TrainUISpawner.")]
	public GameObject[] PrefabTrains;

	public Transform PointSpawn;

	public List<GameObject> MenuTrains = new List<GameObject>();

	public static TrainModelSpawner Instance;

	/// <summary>
	/// Spawns the models on the first enable (a later one starts past those in MenuTrains).
	/// TrainUISpawner.Instance must already exist.
	/// </summary>
	private void OnEnable()
	{
		Instance = this;
		for (int i = MenuTrains.Count; i < PrefabTrains.Length; i++)
		{
			SpawnItem(PrefabTrains[i], i);
		}
		TrainUISpawner.Instance.eventSelect.AddListener(OnClickedResult);
	}

    private void OnDisable()
    {
	    TrainUISpawner.Instance.eventSelect.RemoveListener(OnClickedResult);
    }
    public void SpawnItem(GameObject Prefab, int i)
	{
		var go = Instantiate(Prefab);
		// The prefab must carry a MenuTrain. Its Index matches its position in MenuTrains, because
		// items are appended in prefab order.
		go.GetComponent<MenuTrain>().Index = i;
		go.transform.SetParent(PointSpawn.transform, false);
		MenuTrains.Add(go);
	}

	public void OnClickedResult(int i)
	{
		foreach(GameObject go in MenuTrains)
		{
			go.SetActive(false);
		}
		// This reads CurTrain instead of i. ClickTrain sets CurTrain before it invokes the event,
		// so the two match.
		MenuTrains[TrainUISpawner.Instance.CurTrain].SetActive(true);
		EventAgregator.Invoke("SetTrain", MenuTrains[TrainUISpawner.Instance.CurTrain]);
	}

	public void InvokeResult()
	{
		Invoke("DelayResult", 1f);
	}

	private void DelayResult()
	{
		foreach (GameObject go in MenuTrains)
		{
			go.SetActive(false);
		}
		MenuTrains[TrainUISpawner.Instance.CurTrain].SetActive(true);
	}
}
