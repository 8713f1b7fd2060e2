/*
 * Gives the renderer one material from mats, chosen at random when the object starts.
 */
using UnityEngine;

public class RandomMaterialChooser : MonoBehaviour {

    public Material[] mats;

    Renderer rend;
	// Use this for initialization
	void Start ()
    {
        rend = GetComponent<Renderer>();
        rend.material = mats[Random.Range(0, mats.Length)];
    }
}
