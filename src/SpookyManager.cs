/*
 * Publishes itself as Instance in Start; SpookyItem only spooks once this exists.
 */
using UnityEngine;

public class SpookyManager : MonoBehaviour {
	public bool SpookyOn;

	public static SpookyManager Instance;

	void Start () {
		Instance = this;
	}

}
