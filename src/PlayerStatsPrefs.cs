/*
 * Shows the stored trip, passenger and ticket counts once at start, in whichever Text fields are
 * assigned, with 0 for a missing key. The fines field shows the tickets count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsPrefs : MonoBehaviour
{
	public Text trips;

	public Text passangers;

	public Text fines;

	private void Start()
	{
		if (trips != null)
		{
			trips.text = PlayerPrefsHelper.GetInt("trips", 0).ToString();
		}
		if (passangers != null)
		{
			passangers.text = PlayerPrefsHelper.GetInt("passengers", 0).ToString();
		}
		if (fines != null)
		{
			fines.text = PlayerPrefsHelper.GetInt("tickets", 0).ToString();
		}
	}

	private void Update()
	{
	}
}
