/*
 * Holds a seat's occupied flag, which SectionTrain reads and sets.
 */
using UnityEngine;

public class ItemSection : MonoBehaviour {

	public bool BusySeat;

	void Start () {
	}
		

    public void CheckSeat(bool Busy)
    {

    }
}
