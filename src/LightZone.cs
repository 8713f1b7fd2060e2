/*
 * Reacts to the player train entering and leaving its trigger: both log, find the scene's
 * TrainLights once and read its tunnel intensity, and leaving also destroys the zone.
 */
using UnityEngine;

public class LightZone : MonoBehaviour {
    
    private TrainLights tl;
	
	private float sti;
	const float maxIntens = 6.24f;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider col){
		if ((col.GetComponentInParent<Train>() == Train.player)){
        Debug.Log("on!");
		if (!tl) { Init(); }
			
		} 
	}
	void OnTriggerExit(Collider col){
		if ((col.GetComponentInParent<Train>() == Train.player)){
		Debug.Log("off!");
			if (!tl) { Init(); }
			Destroy(gameObject);
		}
	}
	
	void Init(){
        tl = GameObject.FindObjectOfType<TrainLights>();
        sti = tl.tunnelIntensity;
	}
		
}
