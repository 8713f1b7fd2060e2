/*
 * Renders the attached camera by hand every time seconds instead of every frame, by disabling the
 * camera and calling Render on a repeating timer.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class CamFixFPS : MonoBehaviour {
	
	private float elapsed = 0.0f;
	Camera cam;
	
	public float time = 1f;
	
	void OnEnable() {
        cam = GetComponent<Camera>();
        cam.enabled = false;
		

		
		InvokeRepeating ("Snap", 0f, time);
	}
	
	void OnDisable () {
		CancelInvoke("Snap");
	}
	
	void Snap(){
			cam.Render ();
	}
}
