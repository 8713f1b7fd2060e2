/*
 * On Start, loads four saved colour slots and applies one of them at random.
 */
using UnityEngine;

public class RandomizeTrains : MonoBehaviour 
{
    public TrainColor Train;

	void Start () 
    {
        if (Train == null)
        {
           Train = GetComponent<TrainColor>();
        }
	   // The integer maximum is exclusive, so num is between 0 and 3.
	   int num = Random.Range(0,4);
       Train.LoadSlots(4);
	   
        Train.ChangeColor(Train.savedSlots[num]);
	}
}
