/*
 * Picks the train and route for a level. Awake maps the saved train name from Stats to a prefab
 * index, using 0 for unknown names. It also records the route, unlocks the matching map and
 * reports the choices to analytics. Start hands the matching main and carriage prefabs to spawner,
 * spawns the train and applies the saved skin. Both indexes are public static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainSpawnManager : MonoBehaviour
{
    public static TrainSpawnManager Instance;
    public static string NameTrain;
    public TrainSpawner spawner;
    public TrainSpawner toDepoSpawner;
    
    [Header("Routes from 0 to 3:"), Range(0, 3)]
    public int NumRouteLevel;

    [Header("Тестовый выбор поездов:")] public bool TestSelect;
    [Range(0, 15)] public int TestTrain;

    /// <summary>
    /// Both hold -1 until Awake assigns them.
    /// </summary>
    public static int currentSpawner = -1;
    public static int currentPrefab = -1;
    
    public List<Train> mainPrefab;
    public List<Train> vagonPrefab;

    private static Dictionary<string, int> rh;
    
    private void Awake()
    {
        Instance = this;

        string tempTrain = Stats.GetGameTrain();
        Debug.Log("LoadTrain=" + tempTrain);
        // Each known name maps to a position in both mainPrefab and vagonPrefab, so both lists
        // must keep this order; any other name falls back to 0.
        switch(tempTrain)
        {
            case "81-714.1":
                currentPrefab = 0;
                break;
            case "81-717.5":
                currentPrefab = 1;
                break;
            case "AYG-27":
                currentPrefab = 2;
                break;
            case "81-540.1":
                currentPrefab = 3;
                break;
            case "81-740":
                currentPrefab = 4;
                break;
            case "81-707.E":
                currentPrefab = 5;
                break;
            case "F76":
                currentPrefab = 6;
                break;
            case "BRC-482":
                currentPrefab = 7;
                break;
            case "R-68":
                currentPrefab = 8;
                break;
            case "Santa":
                currentPrefab = 9;
                break;
            case "81-714.6":
                currentPrefab = 10;
                break;
            case "81-720":
                currentPrefab = 11;
                break;
            case "81-722":
                currentPrefab = 12;
                break;
            case "DKZ15":
                currentPrefab = 13;
                break;
            default:
                currentPrefab = 0;
                break;
        }

        AnalyticsGame.SelectTrain(currentPrefab);

        currentSpawner = NumRouteLevel;
        AnalyticsGame.SelectLine(currentSpawner);

        // Route 0 unlocks nothing; routes 1 to 3 set MapAccess2 to MapAccess4.
        switch (NumRouteLevel)
        {
            case 0:
                break;
            case 1:
                Stats.MapAccess2 = 1;
                break;
            case 2:
                Stats.MapAccess3 = 1;
                break;
            case 3:
                Stats.MapAccess4 = 1;
                break;
        }

        AnalyticsGame.StartLevel(currentSpawner);
    }

    private void Start()
    {
        // currentPrefab indexes both lists, so each needs 14 entries to cover every index Awake
        // can assign.
        NameTrain = mainPrefab[currentPrefab].NameTrain;
        spawner.trainPrefab = mainPrefab[currentPrefab];
        spawner.vagonPrefab = vagonPrefab[currentPrefab];
        spawner.SpawnTrain();
		// Skins apply only to indexes 0 to 5: index 2 uses train3's material and the others use
		// the ChangeSkinTrain renderers.
		if(currentPrefab<6)
		{
			if(currentPrefab == 2)
				SkinLoader.Instance.LoadSkinnedMesh();
			else
				SkinLoader.Instance.LoadSkin();
		}
    }
}
