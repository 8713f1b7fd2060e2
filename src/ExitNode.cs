using UnityEngine;

public class ExitNode : MonoBehaviour {

    /// <summary>
    /// Only holds this flag; the empty methods do nothing.
    /// </summary>
    public bool left;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
