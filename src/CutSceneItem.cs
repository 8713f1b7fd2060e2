/*
 * Cycles cut-scene views through the first three cameras, with one enabled at a time; OffCam
 * disables them all.
 */
using UnityEngine;

public class CutSceneItem : MonoBehaviour
{
	public Camera[] listCameras;

	private int increment;

	private void Start()
	{
		increment = 0;
	}

	public void SelectRandomCam()
	{
		foreach (Camera camera in listCameras)
		{
			camera.enabled = false;
		}
		// The counter wraps after 3: calls one to three enable cameras 0, 1 and 2, and the fourth
		// call enables camera 0 again. The list needs at least three cameras.
		if (increment < 3)
		{
			listCameras[increment].enabled = true;
		}
		else
		{
			increment = 0;
			listCameras[increment].enabled = true;
		}
		increment++;
	}

	public void OffCam()
	{
		foreach (Camera camera in listCameras)
		{
			camera.enabled = false;
		}
	}
}
