using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the ride's fines by kind and shows them in the fail window; a crash opens that window
/// with the crash shown as the cause.
/// </summary>
public class FailContainer : MonoBehaviour
{
    public static FailContainer Instance;

    public int OverSpeed;
    public int MissStation;
    public int WrongStop;

    public Text OverSpeedCount;
    public Text MissStationCount;
    public Text WrongStopCount;
    public GameObject CrashCause;

    void Awake()
    {
        Instance = this;
    }

    public void Activate()
    {
        OverSpeedCount.text = string.Empty + OverSpeed;
        MissStationCount.text = string.Empty + MissStation;
        WrongStopCount.text = string.Empty + WrongStop;
    }

    public void ActivateAfterCrash(object crash = null)
    {
        CrashCause.SetActive(true);
        UICoinCounter.Instance.OpenFailContainer();
    }
}
