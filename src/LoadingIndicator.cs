using UnityEngine;

public class LoadingIndicator : MonoBehaviour {
	
	public float speed;
	
	private Transform tform;
	
	// Use this for initialization
	void Start () {
		tform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// speed is degrees per second, independent of frame rate.
		tform.Rotate(tform.forward, speed*Time.deltaTime, Space.Self);
	}
}
