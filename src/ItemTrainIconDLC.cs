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
        // Returns an unfilled clone, so the icon, name and button set up by the base Spawn do not
        // happen here.
        var item = Instantiate(gameObject, parent).GetComponent<ItemTrainIcon>();

        return item;
    }

    public new void Click()
    {
        curentClickImg.SetActive(true);
        // GetComponent needs a Button on this object; without one it throws.
        GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }
}
