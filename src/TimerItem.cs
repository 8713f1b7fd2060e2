/*
 * Copies Timer's combined wall-clock and elapsed-time string onto this object's TextMesh once a
 * second, while the game menu is in the Normal state.
 */
using UnityEngine;

public class TimerItem : MonoBehaviour {
    TextMesh text;
    void Start()
    {
        text = gameObject.GetComponent<TextMesh>();
        InvokeRepeating("checkTime", 0, 1);
    }

    void checkTime()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            text.text = Timer.Instance.ResultTimeGame();
        }
    }
}
