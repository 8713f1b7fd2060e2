/*
 * Pulses the listed particle systems on a timer started one second after Start: every other call
 * sets emission to 50 per second for 1.5 seconds, but only while show is set.
 */
using UnityEngine;

public class ParticleLoop : MonoBehaviour {
	
	public ParticleSystem[] items;
	public bool show;
	public float timeRate;
	private int i = -1;
	ParticleSystem.EmissionModule emissionModule;
	ParticleSystem.MinMaxCurve ts;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("Repeat", 1f, timeRate);
	
	}
	
	void Repeat () {
		// i starts at -1 and flips sign on each call, so the first call takes the burst branch.
		i *= -1;
		if (i < 0 ) {
			foreach (var item in items) {
				emissionModule = item.emission;
				ts.constant = 0;
				emissionModule.rateOverTime = ts;
			}
		} else {
			if (show) {
				foreach (var item in items) {
					emissionModule = item.emission;
					ts.constant = 50;
					emissionModule.rateOverTime = ts;
					Invoke("ClosePart", 1.5f);
				}
			}
		}
	}
	
	public void ClosePart () {
		foreach (var item in items) {
			emissionModule = item.emission;
			ts.constant = 0;
			emissionModule.rateOverTime = ts;
		}
	}
	
	public void Close() {
		show = false;
	}
	
	public void Open() {
		show = true;
	}
	
}
