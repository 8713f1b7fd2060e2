/*
 * A coin-reward button that pays out after a rewarded video. ShowWindow reveals it only when the
 * amount is positive, the network is up and an ad is ready; otherwise it hides the button. In
 * anchor mode it shows or hides by widening to 150 or collapsing to 0, instead of switching the
 * object on or off. GetReward plays the ad, or finishes at once in the editor. The ad success
 * event, subscribed only while enabled, runs FinishReward. FinishReward counts the coin text down
 * from nowCoins, hides the button and, when not anchored, resumes the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AMUtils;
using AMEvents;
using System;

public class RewardGameplay : MonoBehaviour
{
    public Text coins;
    public Action Success;
    public int nowCoins;
    public bool anchor;

    private void Awake()
    {
        HideReward();
    }

    void OnEnable()
    {
        AMEvents.Ad.RewardedVideo.Success += FinishReward;
    }

    void OnDisable()
    {
        AMEvents.Ad.RewardedVideo.Success -= FinishReward;
    }

    public void ShowWindow(int coins)
    {
        // A non-positive amount takes the empty branch, so the button keeps whatever state it had.
        if (coins > 0)
        {
            if (AMNetwork.IsConnected())
            {
                if (AMEvents.Ad.RewardedVideo.IsReady())
                {
                    if (this.coins)
                        this.coins.text = coins.ToString();

                    if (anchor)
                        GetComponent<RectTransform>().sizeDelta = new Vector2(150, GetComponent<RectTransform>().sizeDelta.y);
                    else
                        this.gameObject.SetActive(true);

                    // The amount is remembered so that FinishReward, which runs later from the ad
                    // event, knows what to count down.
                    GetComponent<Button>().enabled = true;

                    nowCoins = coins;
                }
                else
                {
                    HideReward();
                }
            }
            else
                HideReward();
        }
        else
        {
        }
    }

    public void HideReward()
    {
        if (anchor)
            GetComponent<RectTransform>().sizeDelta = new Vector2(0, GetComponent<RectTransform>().sizeDelta.y);
        else
            this.gameObject.SetActive(false);

        GetComponent<Button>().enabled = false;
    }

    public void GetReward()
    {
        SoundPlayer.Instance.PlayClick();
     
        // In the editor no ad is shown, and the reward is granted directly.
        if (Application.isEditor)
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

    private void FinishReward(int Reward = 0)
    {
        AnalyticsGame.Reward_video_Success();
        Success();

        StartCoroutine(Lerp(nowCoins));

        HideReward();

        if (!anchor)
        {
            NGameMenu.Instance.OnPlayBackButton_Click();
            EndGameNextButton.Instance.OnResume();
            VRModes.Instance.ResumeBtnChecker();
            // Time scale is restored to 1 so the game clock runs again after the ad.
            Time.timeScale = 1;
        }
    }

    IEnumerator Lerp(int coins)
    {
        SoundPlayer.Instance.Play("cashier", 0.8f);
        // Unscaled time lets the count run even while Time.timeScale is 0.
        float end = Time.unscaledTime + 2;
        while (Time.unscaledTime < end)
        {
            // t rises from 0 to 1 over two seconds. For example, 0.5 s in, t = 1 - 1.5/2 = 0.25,
            // so 100 coins show "+75".
            float t = (end - Time.unscaledTime) / 2;
            t = 1 - t;
            if (this.coins)
                this.coins.text = "+" + (int)Mathf.Lerp(coins, 0, t);

            yield return null;
        }
        // The loop can end before t reaches 1, so the final text is set explicitly.
        if (this.coins)
            this.coins.text = "+0";
    }
}
