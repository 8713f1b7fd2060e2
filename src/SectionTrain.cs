/*
 * Holds one train section's seats and its two boarding points. CheckSection reports whether any
 * seat is free. GoToSeat claims the first free seat by marking it busy and returns its transform.
 */
using UnityEngine;

public class SectionTrain : MonoBehaviour {

    public ItemSection[] itemP;
    public Transform pointOut;
    public Transform pointIn;

    void Start () {

    }
	
	void Update () {

	}

    public bool CheckSection()
    {
        int freeSeat=0;
        foreach(var a in itemP)
        {
            if (!(a.BusySeat))
                freeSeat++;
        }
        // An empty itemP gives false.
        if (freeSeat > 0)
            return true;
        else
            return false;
    }
    public Transform GoToSeat()
    {
        // If every seat is busy, the section's own transform is returned and nothing is marked.
        Transform t = this.transform;
        foreach (var a in itemP)
        {
            if (!(a.BusySeat))
            {
                a.BusySeat = true;
                t = a.transform;
                break;
            }

        }    
           

        return t;
    }
}
