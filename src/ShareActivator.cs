/*
 * Shows the repost button one second after enabling, but only if Window is open, the graphs are on
 * page 1 and MainStat is hidden. Disabling cancels the pending check and hides the button.
 */
using UnityEngine;

public class ShareActivator : MonoBehaviour
{
    public static ShareActivator Instance;
    public GameObject Window, MainStat;

    void OnEnable()
    {
        // Cancelling first keeps repeated enables from queueing several checks.
        CancelInvoke("Activate");
        Invoke("Activate", 1f);
        // The first instance enabled stays registered as Instance.
        if (Instance == null) Instance = this;
    }

    public void LateActivate()
    {
        Invoke("Activate", 1f);
    }

    void Activate()
    {
        if (Window.activeSelf && GraphsManager.Instance.numPage == 1 && MainStat.activeSelf == false)
        {
            RepostManager.Instance.SetBtn(true);
        }
    }

    void OnDisable()
    {
        CancelInvoke("Activate");
        RepostManager.Instance.SetBtn(false);
    }
}
