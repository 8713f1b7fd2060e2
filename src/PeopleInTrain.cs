/*
 * Hides every passenger object in peopleInTrain when the scene starts; the array defaults to nine
 * slots, which inspector data may replace.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeopleInTrain : MonoBehaviour
{
    private int numPeople;
    private int temp;
    private int n;
    public GameObject[] peopleInTrain = new GameObject[9];
	public List<GameObject> listPeople = new List<GameObject>(); 

    // Use this for initialization
    void Start()
    {
        foreach (GameObject go in peopleInTrain)
        {
            go.SetActive(false);
        }

    }
}
