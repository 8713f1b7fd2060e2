using UnityEngine;

public class ResetShader : MonoBehaviour {
	
	// Use this for initialization
	void Start() {
		// Change runs 0.1 s after start.
		Invoke("Change",0.1f);
	}
	void Change(){
	}
}
