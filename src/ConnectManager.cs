/*
 * Shows a load screen and, after half a second, has the daily bonus manager check its bonus,
 * unless a tutorial is due.
 */
using UnityEngine;

public class ConnectManager : MonoBehaviour
{
    public GameObject LoadScreen;
    public DailyBonusManager db;
    public static ConnectManager Instance;

    void Awake()
    {
        Instance = this;
        // FirstLaunchManager.Instance must already be set when this Awake runs.
        if(!FirstLaunchManager.Instance.NeedTutor)
        {
            LoadScreen.SetActive(true);
            Invoke("CheckConnection",0.5f);
        }
    }

    public void CheckConnection()
    {
        db.CheckBonus();
    }

    public void Close()
    {
        LoadScreen.SetActive(false);
    }
}
