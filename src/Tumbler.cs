/*
 * Hides the gameplay objects whenever enabled and shows them again on Reset, which then starts the
 * game; Click defers to the cutscene's tumbler check.
 */
using UnityEngine;

public class Tumbler : MonoBehaviour {
	
    public GameObject[] ItemsGamePlay;
    public static Tumbler Instance;
    [Header("FPSCanvas:")]
    public GameObject CameraCanvas;

	public Tumbler () {}

	void OnEnable () {
        Instance = this;
        foreach (GameObject item in ItemsGamePlay)
        {
            item.SetActive(false);
        }
	}

	public void Click () { 
        StartCutScene.Instance.CheckTumbler();
    }

	public void Reset () {
        foreach (GameObject item in ItemsGamePlay)
        {
            item.SetActive(true);
        }
        EndGameNextButton.Instance.StartGame();
    }
}
