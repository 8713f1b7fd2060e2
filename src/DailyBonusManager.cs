using System;
using UnityEngine;

/// <summary>
/// Once a calendar day, when the network is up, opens the daily bonus window (its SwipeDailyBonus
/// pays the prize through its delegates); then closes ConnectManager's load screen.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    public GameObject BonusWindow;

    public void CheckBonus()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (AMUtils.AMNetwork.IsConnected() && PlayerPrefsHelper.GetString("DailyBonusDay", string.Empty) != today)
        {
            PlayerPrefsHelper.SetString("DailyBonusDay", today);
            BonusWindow.SetActive(true);
        }
        ConnectManager.Instance.Close();
    }
}
