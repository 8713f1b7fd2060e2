/*
 * Tells passengers which train section to board: GetFreeSection returns the index of the first
 * section in SectionWay with a free seat, or -1 when none has one. The scene-wide Instance is set
 * on enable.
 */
using System.Collections.Generic;
using UnityEngine;


public class ManagerWay : MonoBehaviour {

    public List<SectionTrain> SectionWay;
    public static ManagerWay Instance;
    public bool GoToTrain;
    public List<int> FreeSections;
    void OnEnable ()
    {
        Instance = this;
    }

    public int GetFreeSection()
    {
        // FreeSections is only emptied here, never filled, and the answer does not depend on it.
        if (FreeSections != null)
            FreeSections.Clear();

        int tempSection = -1;
        for (int i = 0; i < SectionWay.Count; i++)
        {
            if (SectionWay[i].CheckSection())
            {
                tempSection = i;
                break;  
            }
        }
        return tempSection;
    }
}
