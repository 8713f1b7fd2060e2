/*
 * Drives a three-tab selector whose tabs 0, 1 and 2 show the mood, trips and tickets graphs.
 * ClickCursor is the one path every selection goes through. It recolors the labels, slides the
 * tween marker to the chosen tab's transform, records the tab in curCursor and asks GraphsManager
 * to switch the graph. NextSubPage and PrevSubPage step curCursor with wrap-around, and OpenPage
 * recolors the page headers and, for page 1, re-applies the remembered tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorAnimate : MonoBehaviour {

    public TweenTransform tweenItem;
    public Transform Trips, Mood, Ticket;

    public Color32 Active, NonActive, TopColor;

    public Text[] Labels;
    public Text[] Pages;

    /// <summary>
    /// Index of the selected tab, kept in 0..2 by the methods below; it starts on the trips tab.
    /// </summary>
    private int curCursor = 1;

    void Start()
    {        
        ClickCursor(1);
    }
    
    public void ClickCursor(int input)
    {
        SoundPlayer.Instance.PlayClick();
        AnalyticsGame.OpenShelude();
        for (var i = 0; i < Labels.Length; i++)
        {
            Labels[i].color = NonActive;
        }
        Labels[input].color = Active;
        if (input == 0)
        {
            // Taking the previous target as the new start makes the marker slide from where the
            // last move ended instead of jumping.
            tweenItem.from = tweenItem.to;
            tweenItem.to = Mood; tweenItem.enabled = true;
            tweenItem.ResetToBeginning(); tweenItem.PlayForward();
            curCursor = 0;
            RepostManager.Instance.SetBtn(false);
        }
        if (input == 1)
        {
            tweenItem.from = tweenItem.to;
            tweenItem.to = Trips; tweenItem.enabled = true;
            tweenItem.ResetToBeginning(); tweenItem.PlayForward(); tweenItem.PlayForward();
            curCursor = 1;
            ShareActivator.Instance.LateActivate();
        }
        if (input == 2)
        {
            tweenItem.from = tweenItem.to;
            tweenItem.to = Ticket; tweenItem.enabled = true;
            tweenItem.ResetToBeginning(); tweenItem.PlayForward(); tweenItem.PlayForward();
            curCursor = 2;
            RepostManager.Instance.SetBtn(false);
        }        
        GraphsManager.Instance.SelectPage(input);
    }

    public void OpenPage(int num)
    {
        for (var i = 0; i < Pages.Length; i++)
        {
            Pages[i].color = NonActive;
        }
        Pages[num].color = TopColor;

        // Page 1 re-applies the remembered tab, which redraws its graph; any other page only logs
        // the statistics analytics event.
        if (num == 1)
        {
            ClickCursor(curCursor);            
        } else
        {
            AnalyticsGame.OpenStatistic();
        }
    }

    public void NextSubPage()
    {
        // Wraps forward, so from 2 it goes to 0.
        if (curCursor < 2)
        {
            curCursor++;
            ClickCursor(curCursor);
        } else
        {
            curCursor = 0;
            ClickCursor(curCursor);
        }
    }

    public void PrevSubPage()
    {
        // Wraps backward, so from 0 it goes to 2.
        if (curCursor > 0)
        {
            curCursor--;
            ClickCursor(curCursor);
        }
        else
        {
            curCursor = 2;
            ClickCursor(curCursor);
        }
    }
}
