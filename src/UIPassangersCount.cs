/*
 * Shows the train's current passenger count. SignalPassengers replays the color tweens, clamps a
 * negative count in GameController to zero, plays the load sound and refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPassangersCount : MonoBehaviour
{
    public static UIPassangersCount Instance;
    //для отображения количества пассажиров в интерфейсе

    public Text Passangers;
    public UITweener[] colorPassangers;

    void Start()
    {
        // Set in Start, so other scripts can reach it through Instance once start-up is done.
        Instance = this;
        Passangers.text = string.Empty + GameController.Instance.passangersInTrain;
    }

	// Чисто для аниации интерфейса количества пассажиров
    public void SignalPassengers()
    {
        foreach (var item in colorPassangers)
        {
            item.ResetToBeginning();
            item.PlayForward();
        }
        if (GameController.Instance.passangersInTrain < 0)
            GameController.Instance.passangersInTrain = 0;
        SoundPlayer.Instance.Play("passengers_load",1);
        Passangers.text = string.Empty + GameController.Instance.passangersInTrain;
    }
}
