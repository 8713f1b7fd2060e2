/*
 * Represents one entry in the train list menu. A click forwards Index to TrainUISpawner and plays
 * a click sound. The entry listens to the selection event and shows FocusItem only when the
 * selected index equals its own, syncing to the current train on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiMenuTrain : MonoBehaviour
{
    public Image FocusItem;
    public int Index;

    void OnEnable()
    {
        // TrainUISpawner.Instance must exist at this point, since it is used before the null check
        // below.
        TrainUISpawner.Instance.eventSelect.AddListener(OnClickResult);

        if (TrainUISpawner.Instance != null)
        {
            OnClickResult(TrainUISpawner.Instance.CurTrain);
        }
    }

    private void OnDisable()
    {
        TrainUISpawner.Instance.eventSelect.RemoveListener(OnClickResult);
    }

    public void Click()
    {
        TrainUISpawner.Instance.ClickTrain(Index);
        SoundPlayer.Instance.PlayClick();
    }

    void OnClickResult(int i)
    {
        if (i == Index)
        {
            FocusItem.enabled = true;
        }
        else FocusItem.enabled = false;
    }
}
