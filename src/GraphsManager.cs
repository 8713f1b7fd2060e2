/*
 * Shows one of three weekly graphs, mood, trips or tickets, and writes the chart's day labels.
 * SelectPage turns on that series' containers and calls its loader. The loader takes the weekly
 * maximum from Stats.MaxWeek and hands it to each slider's ItemData to animate that day's bar.
 * ReadDates lays out the date labels from the stored first chart day, resetting the week through
 * DataGraphManager when that day is out of range.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GraphsManager : MonoBehaviour {
    
    public static GraphsManager Instance;

    public Text MaxGraph;
	public Text[] Dates;

    public GameObject[] MoodContainer;
    public GameObject[] TripsContainer;
    public GameObject[] TicketsContainer;
    public GameObject[] Sliders;

    public int numPage = 1;

    private const string FirstDayGraph = "FIRSTGRAPHDAY";

    void OnEnable()
    {
        // Each enable overwrites the static reference, so the most recently enabled instance is
        // the one others reach.
        Instance = this;
    }

    DateTime Now()
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
    }

    void Start () {
        ReadDates ();
	}

	public void SelectPage(int num)
	{
        numPage = num;
        // Only the trips page keeps the repost button, and the other pages hide it. Numbers other
        // than 0, 1 and 2 change numPage but leave the containers as they were.
        if (numPage != 1) { RepostManager.Instance.SetBtn(false); }
		if (num == 0) {
			foreach (var item in MoodContainer) {
				item.SetActive (true);
			}
			foreach (var item in TripsContainer) {
				item.SetActive (false);
			}
			foreach (var item in TicketsContainer) {
				item.SetActive (false);
			}
			LoadMood ();
		}
		if (num == 1) {
			foreach (var item in MoodContainer) {
				item.SetActive (false);
			}
			foreach (var item in TripsContainer) {
				item.SetActive (true);
			}
			foreach (var item in TicketsContainer) {
				item.SetActive (false);
			}
			LoadTrips ();
		}
		if (num == 2) {
			foreach (var item in MoodContainer) {
				item.SetActive (false);
			}
			foreach (var item in TripsContainer) {
				item.SetActive (false);
			}
			foreach (var item in TicketsContainer) {
				item.SetActive (true);
			}
			LoadTickets ();
		}
	}

	public void LoadTrips() {
		
		// MaxWeek takes 0 for mood, 1 for trips and 2 for tickets. The text set here is
		// overwritten by each ItemData.SetData, which appends the unit.
		float max = Stats.MaxWeek (1);
		MaxGraph.text = "" + max;

		foreach (var slider in Sliders) {

			ItemData sliderData = slider.GetComponent<ItemData> ();
			sliderData.SetData (max, "", "DayTrips");
		}
	}

	public void LoadMood() {

		float max = Stats.MaxWeek (0);
		MaxGraph.text = "" + max;

		foreach (var slider in Sliders) {

			ItemData sliderData = slider.GetComponent<ItemData> ();
			sliderData.SetData (max, "%", "DayMood");
		}
	}

	public void LoadTickets() {
		float max = Stats.MaxWeek (2);
		MaxGraph.text = "" + max;

		foreach (var slider in Sliders) {

			ItemData sliderData = slider.GetComponent<ItemData> ();
			sliderData.SetData (max, "", "DayTickets");
		} 
	} 
    
    /// <summary>
    /// If the first chart day is in the future or more than 12 days back, the week is reset, today
    /// is stored as its first day and labels start today; otherwise they start from the stored day.
    /// </summary>
    public void ReadDates() {
        DateTime timenow;
        if (PlayerPrefsHelper.HasKey(FirstDayGraph)) {
            timenow = DateTime.Parse(PlayerPrefsHelper.GetString(FirstDayGraph, string.Empty));

            // The difference is truncated to whole days. A first day 13 days back gives 13 and
            // resets the week, while 12 days back keeps the stored labels.
            double diff = (int)(Now().Subtract(DateTime.Parse(PlayerPrefsHelper.GetString(FirstDayGraph, string.Empty)))).TotalDays;
            if (diff < 0 || diff > 12)
            {
                DataGraphManager.Instance.Reset("Trips", 0);
                PlayerPrefsHelper.SetString(FirstDayGraph, Now().ToString());
                timenow = DateTime.Now;
                foreach (var graph in Dates)
                {
                    // Day and month are written as two digits each, so the fifth of March shows as
                    // 05.03.
                    graph.text = "" + timenow.Day.ToString("00") + "." + timenow.Month.ToString("00");
                    timenow = timenow.AddDays(1);
                }
            }
            else
            {                
                foreach (var graph in Dates)
                {
                    graph.text = "" + timenow.Day.ToString("00") + "." + timenow.Month.ToString("00");
                    timenow = timenow.AddDays(1);
                }
            }
        }     
        else
        {
            // On first run today becomes the first chart day and the week is cleared. Labels are
            // written only inside Reset, which relabels them when the active scene is menu.
            timenow = DateTime.Now;
            PlayerPrefsHelper.SetString(FirstDayGraph, timenow.ToString());
            DataGraphManager.Instance.Reset("Trips", 0);
        }      
    }

    public void ClearData()
    {
        SoundPlayer.Instance.PlayClick();
        DataGraphManager.Instance.Reset("days", 0);        
        // Reselecting the current page redraws it so the cleared values show at once.
        SelectPage(numPage);
    }      
}
