using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the daily missions list (TaskScrollSpawner): the mission's text, its reward and
/// whether it is done.
/// </summary>
public class itemInterfaceTask : MonoBehaviour
{
    public Text Description;
    public Text Reward;
    public GameObject DoneMark;

    public void SetInformation(BaseTask task, int number)
    {
        Description.text = task.Description;
        Reward.text = task.Gold.ToString();
        DoneMark.SetActive(task.Done);
    }
}
