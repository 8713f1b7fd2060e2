/*
 * Inspector tool for the weekly graph data. Reset zeroes all seven day slots of the mood, trips
 * and tickets series, and Set writes the three inspector arrays into those slots.
 */
using UnityEngine;

public class TestGraph : MonoBehaviour {

    public float[]
        AddTripsDay = new float[7];

    public float[]
        AddMoodDay = new float[7];

    public float[]
        AddTicketsDay = new float [7];

	void Start () {
	
	}

    public void Reset()
    {
        CDebug.Log("Обнуляем все данные всех дней");
        for (int i = 0; i < 7; i++)
        {            
            Stats.ResetDayGraph("DayMood", i, 0);
            Stats.ResetDayGraph("DayTrips", i, 0);
            Stats.ResetDayGraph("DayTickets", i, 0);
        }

    }

    public void Set()
    {
        CDebug.Log("Set");
        // Each array needs seven entries.
        for (int i = 0; i < 7; i++)
        {
            Stats.SetDayGraph("DayMood", i, AddMoodDay[i]);
            Stats.SetDayGraph("DayTrips", i, AddTripsDay[i]);
            Stats.SetDayGraph("DayTickets", i, AddTicketsDay[i]);
        }
        
        
    }
}
