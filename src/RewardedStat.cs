/*
 * A menu window offering GoldProfit gold for a rewarded video. OpenWindow shows the window and
 * polls CheckConnect once a second, switching between the watch button and the no-internet or
 * not-loaded notices. GetReward subscribes FinishReward to ad success just before showing the ad,
 * or calls it directly in the editor when Test is set. FinishReward drops that subscription, adds
 * the gold, saves the local claim time with a timerReward flag, starts the timer display and
 * closes the window. The ad's Closed event, subscribed in Start, also runs Close, which stops the
 * polling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AMUtils;
using AMEvents;

public class RewardedStat : MonoBehaviour
{
    public static RewardedStat Instance;
  
    [Header("Windows:")]
    public GameObject LevelContainer;
    public GameObject WindowReward;
    public GameObject WindowStat;
    public GameObject Canvas;

    [Header("RewardWindow:")]
    public Text MainLeftLvl;
    public Text MainText;
    public Text CurrentPoint;
    public Text TargetPoint;
    public Image FillGreen;
    public Image[] Pers;

    [Header("InfoWindow:")]
    public Text currentPointInfo;
    public Text targetPointInfo;

    [Header("Localize:")]
    public Text Description;
    public Text DescBtn;

    [Header("Сколько даем за ревард:")]
    public int GoldProfit;

    [Header("Тестовая работа Reward:")]
    public bool Test;
    public bool isInet;
    public bool readyRwd;
    [Header("Элементы для отключения:")]
    public GameObject BtnWatch;
    public GameObject NoneAccess;
    public GameObject RewardNotLoad;
    public GameObject NoInet;

    private void Start()
    {
        //локализация

        Description.text = string.Format(Localizator.GetString("more_gold1"), GoldProfit.ToString());
        // Both texts use the same localized format, with GoldProfit filling its placeholder.
        DescBtn.text = string.Format(Localizator.GetString("more_gold1"), GoldProfit.ToString());

        AMEvents.Ad.RewardedVideo.Closed += Close;
    }

    void OnDisable()
    {
        AMEvents.Ad.RewardedVideo.Success -= FinishReward;
        AMEvents.Ad.RewardedVideo.Closed -= Close;
    }

    public void OpenWindow()
    {
        SoundPlayer.Instance.PlayClick();

        LevelContainer.SetActive(false);
        Canvas.SetActive(true);
        WindowReward.SetActive(true);

        // The repeating call starts with no delay and continues every second until Close cancels
        // it by the same name.
        InvokeRepeating("CheckConnect", 0, 1f);

        AnalyticsGame.Reward_video_Open();
    }

    void CheckConnect()
    {
        // No network shows NoInet; network without a loaded ad shows RewardNotLoad; only both
        // together enable the watch button.
        if (AMNetwork.IsConnected())
        {
            if (AMEvents.Ad.RewardedVideo.IsReady())
            {
                BtnWatch.SetActive(true);
                NoneAccess.SetActive(false);
            }
            else
            {
                BtnWatch.SetActive(false);
                NoneAccess.SetActive(true);
                RewardNotLoad.SetActive(true);
                NoInet.SetActive(false);
            }
        }
        else
        {
            BtnWatch.SetActive(false);
            NoneAccess.SetActive(true);
            RewardNotLoad.SetActive(false);
            NoInet.SetActive(true);
        }
    }

    public void GetReward()
    {
        // Subscribing here means only ads started from this window credit gold; FinishReward and
        // Close remove the handler again.
        AMEvents.Ad.RewardedVideo.Success += FinishReward;

        SoundPlayer.Instance.PlayClick();

        if (Test && Application.isEditor)
        {
            FinishReward();

        }
        else
        {

            AMEvents.Ad.RewardedVideo.Show();
            InAppSubway.Instance.RestartAds();
        }
        AnalyticsGame.Reward_video_Show();
    }

   public void FinishReward(int Reward = 0)
    {
        // Unsubscribing first keeps a later ad success elsewhere from paying this reward again.
        AMEvents.Ad.RewardedVideo.Success -= FinishReward;
        Time.timeScale = 1;
        StatisticPlayer.Instance.ResultReward();

        //звук награды

        ProfitReward();

        //таймер на сутки
        MenuScores.Instance.CheckScores();

        // The claim moment is stored as six separate local-time fields. PlayerPrefs.Save then
        // writes them out immediately instead of waiting for the application to quit.
        PlayerPrefs.SetInt("yrR", DateTime.Now.Year);
        PlayerPrefs.SetInt("mhR", DateTime.Now.Month);
        PlayerPrefs.SetInt("dyR", DateTime.Now.Day);
        PlayerPrefs.SetInt("hrR", DateTime.Now.Hour);
        PlayerPrefs.SetInt("meR", DateTime.Now.Minute);
        PlayerPrefs.SetInt("sdR", DateTime.Now.Second);

        PlayerPrefs.SetInt("timerReward", 1);
        PlayerPrefs.Save();

        timerContent.Instance.timerActivate();
        Time.timeScale = 1;
        // Close also restores LevelContainer and cancels the connection polling.
        Close();
    }

    public void Close()
    {
        AMEvents.Ad.RewardedVideo.Success -= FinishReward;

        SoundPlayer.Instance.PlayClick();

        LevelContainer.SetActive(true);
        WindowReward.SetActive(false);

        CancelInvoke("CheckConnect");
    }

    public void ProfitReward()
    {
        // The gold is added directly to the shared Stats total before the coin animation plays.
        Stats.Gold += GoldProfit;
        SoundPlayer.Instance.Play("cashier", 1.0f);

        ShopSubway.Instance.AnimationCoins();

        AnalyticsGame.Reward_video_Success();
    }
}
