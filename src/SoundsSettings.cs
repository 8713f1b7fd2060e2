/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class SoundsSettings : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
