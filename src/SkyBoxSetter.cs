/*
 * Swaps the scene's skybox between the assigned day and night materials, logging each change.
 */
using UnityEngine;

public class SkyBoxSetter : MonoBehaviour
{
	
	public Material night;
	public Material day;
	
	public void BeginDay()
	{
		Debug.Log("Setting Day Sky");
		RenderSettings.skybox = day;
	}
	
	public void BeginNight()
	{
		Debug.Log("Setting Night Sky");
		RenderSettings.skybox = night;
	}
}
