using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsPrefs : MonoBehaviour
{
	public Text trips;

	public Text passangers;

	public Text fines;

	/// <summary>
	/// Reads the locally saved trip totals. The fines field shows the "tickets" key.
	/// </summary>
	private void Start()
	{
		if (trips != null)
		{
			trips.text = PlayerPrefs.GetInt("trips", 0).ToString();
		}
		if (passangers != null)
		{
			passangers.text = PlayerPrefs.GetInt("passengers", 0).ToString();
		}
		if (fines != null)
		{
			fines.text = PlayerPrefs.GetInt("tickets", 0).ToString();
		}
	}

	private void Update()
	{
	}
}
