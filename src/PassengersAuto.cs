/*
 * Spawns and removes passengers that wander freely on a platform. GeneratePeoples first sets the
 * head count from the saved PassDensity setting. It then creates that many random prefabs at
 * random waypoints, parents them under this object and records them in peepsFreeWalk.
 * DestroyPeoples removes each recorded passenger and empties the list. Start only sets the count
 * and does not spawn anyone.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassengersAuto : MonoBehaviour {

    public int NumPeople;
    public GameObject[] botPrefabs;
    public List<GameObject> peepsFreeWalk;
    public List<GameObject> peepsToTrain;
	public Transform[] wayPoints;

    void Start()
    {
        PassangersDensity();
    }
	  
    public void GeneratePeoples()
    {
        PassangersDensity();
        for (int i = 0; i < NumPeople; i++)
        {
            GameObject a = Instantiate
                (
                botPrefabs[Random.Range(0, botPrefabs.Length)],
                wayPoints[Random.Range(0, wayPoints.Length)].position,
                Quaternion.identity
                );
            // Each passenger gets the full waypoint set and starts walking at once, because
            // SetWayPoints also turns walking on.
            a.GetComponent<PassangerAutoControl>().SetWayPoints(wayPoints);
            a.transform.SetParent(gameObject.transform);
            peepsFreeWalk.Add(a);
        }
    }
    public void DestroyPeoples()
    {
       
        for (int i = 0; i < peepsFreeWalk.Count; i++)
        {
            Destroy(peepsFreeWalk[i]);
        }
        peepsFreeWalk.Clear();
        
    }

    void PassangersDensity()
    {
        int idPass = PlayerPrefsHelper.GetInt("PassDensity", 0);
        // The upper bound of an integer Range is left out. Setting 0 (and any unknown value) gives
        // 1 to 3 people, 1 gives 5 to 14, and 2 gives 15 to 19.
        switch (idPass)
        {
            case 0:
                NumPeople = Random.Range(1, 4);
                break;
            case 1:
                NumPeople = Random.Range(5, 15);
                break;
            case 2:
                NumPeople = Random.Range(15, 20);
                break;
            default:
                NumPeople = Random.Range(1, 4);
                break;
        }
    }
}
