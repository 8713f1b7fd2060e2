/*
 * Shows statistics for one of four metro lines in UI text fields, animating from the values shown
 * before to the newly chosen line's values. Start fills a fixed table of four lines with localized
 * names and numbers and publishes the component through the static Instance. SetLineData(i) then
 * sets the name, restarts a fade-in of the name, and restarts a count-up of stations, distance and
 * passengers. The last* fields hold the values reached by the previous finished animation, so each
 * count starts from them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LinesData : MonoBehaviour
{
	public static LinesData Instance;
	
	public Text NameLine;
	public Text NumStations;
	public Text Distance;
	public Text Peoples;
	
	private LineInfo[] linesStat = new LineInfo[4];
	
	private float duration = 2f;
	private float durationText = 1f;
	private float lastStations;
	private float lastDistance;
	private float lastPeoples;
	
	private string pasText;
	private string stationsText;
	
	
	public struct LineInfo
	{
		public string Name;
		public float Distance;
		public float Stations;
		public float PeopleTraffic;
	}
	
	private void	 Start ()
	{
		Instance = this;
		
		linesStat[0].Name =  Localizator.GetString("line_green");
		linesStat[0].Distance = 7;
		linesStat[0].Stations = 3;
		linesStat[0].PeopleTraffic = 60;
		
		linesStat[1].Name =  Localizator.GetString("line_blue");
		linesStat[1].Distance = 8;
		linesStat[1].Stations = 3;
		linesStat[1].PeopleTraffic = 70;
		
		linesStat[2].Name =  Localizator.GetString("line_red");
		linesStat[2].Distance = 9;
		linesStat[2].Stations = 3;
		linesStat[2].PeopleTraffic = 90;
		
		linesStat[3].Name =  Localizator.GetString("line_purple");
		linesStat[3].Distance = 14;
		linesStat[3].Stations = 4;
		linesStat[3].PeopleTraffic = 130;
		
		pasText = Localizator.GetString("ss_pass");
		stationsText = Localizator.GetString("ss_stations");
	}
	
	public void SetLineData(int i)
	{
		NameLine.text = linesStat[i].Name;
		// StopCoroutine with a string only stops coroutines started with a string, which is why
		// both animations are started by name. Stopping before restarting keeps two copies from
		// writing to the same texts. An animation stopped early leaves last* unchanged, so the
		// next count starts from the last finished values, not from what is on screen.
		StopCoroutine("LerpText");
		StopCoroutine("Lerp");
		StartCoroutine("LerpText");
		StartCoroutine("Lerp", i);
	}
	
	IEnumerator LerpText ()
	{
		float end = Time.time + durationText;
		NameLine.color = Color.clear;
		while (Time.time < end)
		{
			float t = (end - Time.time)/durationText;
			t = 1f - t;
			
			// Lerps from the current colour rather than from clear, so each frame moves a growing
			// fraction of the remaining distance toward white.
			NameLine.color = Color.Lerp(NameLine.color,Color.white,t);
			yield return null;
		}
	}
	
	IEnumerator Lerp (int i)
	{
		float end = Time.time + duration;
	
		while (Time.time < end)
		{
			// With duration 2, after 0.5 s t = 1 - 1.5/2 = 0.25. Counting from 7 km to 14 km then
			// shows (int)8.75 = 8 km.
			float t = (end - Time.time)/duration;
			t = 1f - t;
			
			NumStations.text = string.Empty + ((int)Mathf.Lerp(lastStations, linesStat[i].Stations, t)) + " " + stationsText;
			Distance.text = string.Empty + ((int)Mathf.Lerp(lastDistance ,linesStat[i].Distance, t)) + " km";
			Peoples.text = string.Empty + ((int)Mathf.Lerp(lastPeoples ,linesStat[i].PeopleTraffic, t)) + " " + pasText;
			yield return null;
		}
		
		// The truncating casts in the loop rarely reach the targets, so the exact values are
		// written here and stored as the next animation's start.
		lastDistance = linesStat[i].Distance;
		Distance.text = string.Empty + lastDistance + " km";
		
		lastStations = linesStat[i].Stations;
		NumStations.text = string.Empty + lastStations + " " + stationsText;
		
		lastPeoples = linesStat[i].PeopleTraffic;
		Peoples.text = string.Empty + lastPeoples + " " + pasText;
	}
}
