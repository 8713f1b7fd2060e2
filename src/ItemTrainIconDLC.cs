using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The Enter key clicks the entry only while its click marker is visible in the hierarchy.
/// </summary>
public class ItemTrainIconDLC : ItemTrainIcon
{
    void Update()
    {
        if (curentClickImg.activeInHierarchy && Input.GetKeyDown(KeyCode.Return))
        {
            Click();
        }
    }

    public override ItemTrainIcon Spawn(TrainSO train, Transform parent, UnityAction onClick)
    {
        // The base Spawn fills the clone's icon and name and gives it the Button that Click presses.
        return base.Spawn(train, parent, onClick);
    }

    public new void Click()
    {
        curentClickImg.SetActive(true);
        // The Button is the one Spawn added with the entry's click.
        GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }
}
