using UnityEngine;

/// <summary>
/// Keeps s active only while the menu is in the Normal (playing) state, checked every frame.
/// </summary>
public class AudioCostyl : MonoBehaviour 
{
    public GameObject s;
	void Update ()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
            s.SetActive(true);
        else
            s.SetActive(false);
	}
}
