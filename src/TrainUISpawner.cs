/*
 * Holds the menu's current train index and broadcasts it through eventSelect. Start instantiates
 * each UI prefab and stamps its index on its uiMenuTrain or ParamsTrain component, then selects
 * StartTrain. NextTrain and PrevTrain step the index with wraparound. Instance is set in OnEnable
 * so listeners such as TrainModelSpawner can find it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class TrainUISpawner : MonoBehaviour {

	public SelectTrainEvent eventSelect;

	[Serializable]
	public class SelectTrainEvent : UnityEvent<int>
	{
	}

    public static TrainUISpawner Instance;
	public GameObject[] TrainPrefabs;
	[Header("Куда спауним префабы UIX:")]
	public Transform Target;
	[Header("Стартовый поезд:")]
	public int StartTrain;
	[HideInInspector]
	public int CurTrain;

	private void OnEnable()
    {
        Instance = this;
	}


    private void Start()
	{
		for(int i = 0;i<TrainPrefabs.Length;i++)
		{
			SpawnItem(TrainPrefabs[i], i);
		}
		ClickTrain(StartTrain);
	}

    public void SpawnItem(GameObject Prefab, int i)
	{
		var go = Instantiate(Prefab);
		{
			if(go.GetComponent<uiMenuTrain>())
			{
				go.GetComponent<uiMenuTrain>().Index = i;
				// Only prefabs with a uiMenuTrain are placed under Target; others stay at the
				// scene root.
				go.transform.SetParent(Target.transform, false);
			}
		}
		{
			if(go.GetComponent<ParamsTrain>())
			{
				go.GetComponent<ParamsTrain>().Index = i;
			}
		}
	}

	public void ClickTrain(int i)
	{
		CurTrain = i;
		eventSelect.Invoke(i);
	}

	public void NextTrain()
	{
		// With three prefabs, Next from 2 goes to 0 and Prev from 0 goes to 2.
		if(CurTrain<TrainPrefabs.Length-1)
		{
			CurTrain++;
			ClickTrain(CurTrain);
		}else
		{
			CurTrain = 0;
            ClickTrain(CurTrain);
        }
	}

	public void PrevTrain()
	{
		if(CurTrain>0)
		{
			CurTrain--;
			ClickTrain(CurTrain);
		}else
		{
			CurTrain = TrainPrefabs.Length-1;
			ClickTrain(CurTrain);
		}
	}

	public void SelectTrain()
	{
		ClickTrain(CurTrain);
	}
}
