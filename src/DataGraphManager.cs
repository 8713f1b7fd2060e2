using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps a rolling seven-day record (slots 0..6) of trips, tickets and mood in Stats. LASTGRAPHDAY
/// holds the last save date and GraphCount holds the slot for today.
/// </summary>
public class DataGraphManager : MonoBehaviour {

	private const string LastDayGraph = "LASTGRAPHDAY";
    private const string FirstDayGraph = "FIRSTGRAPHDAY";

	public static DataGraphManager Instance;

	private double diff;

    public float DebugInputTrips;

    public bool Debug;
	private DateTime timenow = DateTime.Now;

	/// <summary>
	/// First instance persists across scenes; later copies destroy themselves.
	/// </summary>
	void OnEnable(){
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
    
	void Start() {
		if (PlayerPrefsHelper.HasKey(LastDayGraph)) {
			// The cast to int truncates to whole days. A negative result means the clock went
			// backwards, and then all data is wiped.
			double diff = (int)(Now ().Subtract (DateTime.Parse (PlayerPrefsHelper.GetString (LastDayGraph, string.Empty)))).TotalDays;
			if (diff < 0) {
				Reset ("all", 0);
			}
		}
	}

    /// <summary>
    /// Midnight of today, so day differences count calendar days and ignore the time of day.
    /// </summary>
    private DateTime Now()
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
    }
    
    public void SaveGameData()
    {        
        // A ride adds its tickets and trips to today's slot, as to the profile's totals; a new day starts from 0.
        bool sameDay = PlayerPrefsHelper.GetString(LastDayGraph, string.Empty) == Now().ToString();
        int today = PlayerPrefsHelper.GetInt("GraphCount", 0);
        SetToday("DayTickets", GameController.Instance.tickets + (sameDay ? Stats.GetDayGraph("DayTickets", today) : 0));        
        SetToday("DayTrips", GameController.Instance.tripsNow + (sameDay ? Stats.GetDayGraph("DayTrips", today) : 0));
        SetToday("DayMood", Stats.MainPassMood);        
    }

	/// <summary>
	/// Типы: 
	///  - DayTrips
	///  - DayTickets
	///  - DayMood 
	/// </summary>
	public void SetToday(string Type, float value) {
		// First save ever starts the week at slot 0 and fixes today as the first chart date.
		if (!PlayerPrefsHelper.HasKey (LastDayGraph)) {
            //1 раз                        
            PlayerPrefsHelper.SetString(LastDayGraph, Now().ToString());
                
			Stats.SetDayGraph (Type, 0, value);
			PlayerPrefsHelper.SetInt ("GraphCount", 0);

            SetDates(true);
		} else {
			diff = (int)(Now().Subtract(DateTime.Parse(PlayerPrefsHelper.GetString(LastDayGraph, string.Empty)))).TotalDays;
            CDebug.Log ("Start Diff = " + diff);

			// Same day: overwrite today's slot.
			if (diff < 1 && diff >= 0)
			{
                Stats.SetDayGraph(Type, PlayerPrefsHelper.GetInt("GraphCount", 0), value);
                SetDates(false);
            }

			// New day: advance the slot by the days elapsed. E.g. slot 4 plus 2 days gives 6 and is
			// still written directly; slot 4 plus 4 days gives 8 and shifts the window.
			if (diff >= 1) {
                PlayerPrefsHelper.SetString (LastDayGraph, Now().ToString());
                int count = PlayerPrefsHelper.GetInt ("GraphCount", 0);
                count += (int)diff;
				if (count < 7) {
					PlayerPrefsHelper.SetInt ("GraphCount", count);
					Stats.SetDayGraph (Type, PlayerPrefsHelper.GetInt ("GraphCount", 0), value);
                    SetDates(false);
                }

				// Slot 7..11: shift old days left so today lands in slot 6.
				if (count >= 7 && count < 12)
                {					
					Resort(count, value, Type);
					PlayerPrefsHelper.SetInt ("GraphCount", 6);
				}

				// Slot 12 or more: nothing from the old week stays visible, so start over.
				if (count >= 12) {                					
					Reset(Type, value);
                }
			}

			if (diff < 0) {
                Reset(Type, value);
            }
		}
	}

    /// <summary>
    /// Типы:
    ///  - DayTrips
    ///  - DayTickets
    ///  - DayMood
    ///  - all - все 
    /// </summary>
	public void Reset(string input, float value) {
        // Clears all three series even though input names just one; only that one gets value at
        // slot 0. Values such as "all" or "Trips" that match no series just leave everything zero.
        SetDates(true);

		for (int i = 0; i < 7; i++) {
			Stats.ResetDayGraph ("DayMood", i, 0);
			Stats.ResetDayGraph ("DayTrips", i, 0);
			Stats.ResetDayGraph ("DayTickets", i, 0);
		}

        PlayerPrefsHelper.SetString(LastDayGraph, Now().ToString());
        PlayerPrefsHelper.DeleteKey(FirstDayGraph);
        
        Stats.SetDayGraph (input, 0, value);		
		PlayerPrefsHelper.SetInt ("GraphCount", 0);		
	}

	/// <summary>
	/// Пересортировка
	/// </summary>
	public void Resort(int N, float value, string typeName) {
		// N = 8 gives addNum 2 and returnNum 4: slots 2..6 move to 0..4.
		int addNum = N - 6;
		int returnNum = 6 - addNum;
        ResortDate(addNum);
		
        // Этот блок кода переписывает данные с конца в начало. 
        // Например если данные сохранялись 5 дней назад. 
        // То данные очищаются с 0 по 5 пункт в записи
        // А данные перезаписываются в индексы по новой
        // За день до этого, 6 - будет 0, и т.д. Таким образом все данные пересортируются в нужном порядке.
        //-------------------------
        for(int i = 0; i <= returnNum; i++)
		{
            float value2 = Stats.GetDayGraph("DayMood", i + addNum);
            Stats.ResetDayGraph("DayMood", i, value2);

            value2 = Stats.GetDayGraph("DayTrips", i + addNum);
            Stats.ResetDayGraph("DayTrips", i, value2);

            value2 = Stats.GetDayGraph("DayTickets", i + addNum);
            Stats.ResetDayGraph("DayTickets", i, value2);						
		}
		Stats.ResetDayGraph (typeName, 6, value);					
		//Задержка. Если данные в течении нескольких дней не сохранялись, то 
		//То прошедшая неделя сбрасывается всегда, и старт начинается с нуля.
		//--------------------------
		if (diff > 1) {
            Stats.ResetDayGraph("DayTrips", 5, 0);
            Stats.ResetDayGraph("DayMood", 5, 0);
            Stats.ResetDayGraph("DayTickets", 5, 0);
        }

		if (diff > 2) {
			for (int i = 5; i > 6 - addNum; i--) {
                Stats.ResetDayGraph("DayTrips", i, 0);
                Stats.ResetDayGraph("DayMood", i, 0);
                Stats.ResetDayGraph("DayTickets", i, 0);
            }
		}
		//--------------------------
	}


    /// <summary>
    /// first = true restarts the date labels at today; otherwise they follow the stored first day,
    /// and a missing key falls back to today.
    /// </summary>
    public void SetDates(bool first) {
        if (first) {
            PlayerPrefsHelper.SetString(FirstDayGraph, Now().ToString());
            DateTime nowDate = Now();
            SetTextDates(nowDate);
        }
        else if (PlayerPrefsHelper.HasKey(FirstDayGraph))
        {
            DateTime dt = DateTime.Parse(PlayerPrefsHelper.GetString(FirstDayGraph, string.Empty));
            SetTextDates(dt);
        }
        else
        {
            SetDates(true);
        }
    }

    /// <summary>
    /// The first day, and the labels, move on AddNumDays.
    /// </summary>
    public void ResortDate(int AddNumDays)
    {
        DateTime timenow = DateTime.Parse(PlayerPrefsHelper.GetString(FirstDayGraph, string.Empty));
        timenow = timenow.AddDays(AddNumDays);
        PlayerPrefsHelper.SetString(FirstDayGraph, timenow.ToString());
        SetTextDates(timenow);
    }
    
    /// <summary>
    /// Date labels exist only in the menu scene; each label is one day after the previous,
    /// formatted dd.MM.
    /// </summary>
    private void SetTextDates(DateTime inputDate) {
        if (SceneManager.GetActiveScene().name == "menu") {
            foreach (var graph in GraphsManager.Instance.Dates) {
                graph.text = "" + inputDate.Day.ToString("00") + "." + inputDate.Month.ToString("00");
                inputDate = inputDate.AddDays(1);
            }
        }
    }    
}
