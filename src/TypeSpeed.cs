/*
 * Keeps the speed-display type and the metric setting in Stats in step with the UI. Awake
 * registers the singleton and applies both saved settings without changing them. Passing true to
 * ChangeType or ChangeMetric flips the stored setting instead. Each call activates one of the two
 * speed objects or sets Metric, and broadcasts the matching event name through EventAgregator so
 * listeners update.
 */
using UnityEngine;

public class TypeSpeed : MonoBehaviour {
	public static TypeSpeed Instance;
	public GameObject StandartSpeed,GradSpeed;
	public string Metric;
	void Awake()
	{
		Instance = this;
		
		ChangeType(false);
		ChangeMetric(false);
	}
	
	public void ChangeType(bool change)
	{
		if(change)
		{
			if(Stats.GetTypeSpeed() == "StandartSpeed")
			{
				Stats.SetTypeSpeed("GradSpeed");
				StandartSpeed.SetActive(false);
				GradSpeed.SetActive(true);
				EventAgregator.Invoke("GradSpeed");
			}
			else
			{
				Stats.SetTypeSpeed("StandartSpeed");				
				StandartSpeed.SetActive(true);
				GradSpeed.SetActive(false);
				EventAgregator.Invoke("StandartSpeed");
			}
		}
		else
		{
			if(Stats.GetTypeSpeed() == "StandartSpeed")
			{
				StandartSpeed.SetActive(true);
				GradSpeed.SetActive(false);
				EventAgregator.Invoke("StandartSpeed");
			}
			else
			{
				StandartSpeed.SetActive(false);
				GradSpeed.SetActive(true);
				EventAgregator.Invoke("GradSpeed");
			}	
		}
	}
	
	public void ChangeMetric(bool change)
	{
		if(change)
		{
			// In the toggle branch, a stored metric of 1.65 leads to SetMetric(true) and KMH. The
			// read-only branch maps the same 1.65 to MPH.
			if (Stats.GetMetric() == 1.65f)
			{
				Stats.SetMetric(true);
				Metric = "KMH";
				EventAgregator.Invoke("KphActive");
			}
			else
			{
				Stats.SetMetric(false);
				Metric = "MPH";
				EventAgregator.Invoke("MphActive");
			}
		}
		else
		{
			if (Stats.GetMetric() == 1.65f)
			{
				Metric = "MPH";
				EventAgregator.Invoke("MphActive");
			}
			else
			{
				Metric = "KMH";
				EventAgregator.Invoke("KphActive");
			}
		}
	}
}
