/*
 * Keeps the player's profile panel in step with saved state: it copies Stats and PlayerPrefsHelper
 * values into the user profile, writes them to the texts and rank images, and fills both level
 * bars with experience divided by the level threshold. Awake registers Instance, refreshes at
 * once, and refreshes again a second later along with an analytics level report. OpenInfo shows
 * the window and counts the figures up from zero for the own or another profile; CloseInfo hides
 * it and brings back train selection when that menu is current.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatisticPlayer : MonoBehaviour
{
    static public StatisticPlayer Instance;

    [Header("MainUI:")]
    [Space(10)]
    public GameObject Canvas;
    public GameObject InfoWindow;
    public GameObject LevelTop;
    public GameObject InfoBtnTrain;
    public GameObject SelectTrains;

   

    [Header("Parameters:")]
    [Space(10)]
    public Text NameCurrentRank;
    public Text MainLevel;
    public Text Passengers;
    public Text Trips;
    public Text Tickets;
    public Text MoodPass;

    

    public Image[] Pers;
    public Image[] ZvanieStatisticWindow;
    public Image[] ZvanieMain;
    public Image[] Avatar;

    public Image FillLevel;
    public Image FillMainScreen;
    
    float curMoney = 1;
    float targetMoney = 1;

    float ticketsCur;
    float passCur;
    float tripsCur;
    float moodCur;

    public UserProfile user;

    [HideInInspector]
    public int curLevel;
    /// <summary>
    /// Rank picture index from the persImage preference; it picks one entry in each of the four
    /// image arrays.
    /// </summary>
    public int zvanie;
    void Awake()
    {
        Instance = this;
        UpdateInformation();
        Invoke("More", 1f);
    }

    void More()
    {
        UpdateInformation();
        AnalyticsGame.LevelMachinist();
    }

    public void ResultReward()
    {
        // Adds a fixed 15 experience, clears UtilSkill's Game flag, passes curLevel to QuickRes,
        // then redraws so the bars show the new experience.
        Stats.Exp += 15; //Стандартное кол-во опыта.
        UtilSkill.Instance.Game = false;
        UtilSkill.Instance.QuickRes(curLevel);
        UpdateInformation();
    }

    public void OpenInfo() //Открыть инфу пользователя для текущего игрока
    {
        SoundPlayer.Instance.PlayClick();
        LevelTop.SetActive(false);
        Canvas.SetActive(true);
        InfoWindow.SetActive(true);
        StartCoroutine(CountLerp(user));
        MenuController.Instance.OpenInfo();
    }

    public void OpenInfo(UserProfile otherUser) //открыть инфу пользователя для сторонних пользователей.
    {
        SoundPlayer.Instance.PlayClick();
        LevelTop.SetActive(false);
        Canvas.SetActive(true);
        InfoWindow.SetActive(true);
        StartCoroutine(CountLerp(otherUser));
        MenuController.Instance.OpenInfo();

        AnalyticsGame.Profile();

    }

    public void CloseInfo()
    {
        SoundPlayer.Instance.PlayClick();
        LevelTop.SetActive(true);
        InfoWindow.SetActive(false);
        if (MenuController.Instance.StatusMenu == MenuController.statusMenu.selectTrains)
        {
            InfoBtnTrain.SetActive(true);
            SelectTrains.SetActive(true);
        }
    }

    public void UpdateUserInfo()
    {
        user.level = Stats.Level + 1;
        user.gold = Stats.Gold;
        user.trips = Stats.Trips;
        user.passengers = Stats.Passangers;
        user.tickets = Stats.Tickets;
        user.online = true;
        user.name = PlayerPrefsHelper.GetString("namePlayer", "Player");
        // Counts owned trains over ten slots: slots 0 to 3 come from Stats.IsTrainBuyed, slots 4
        // to 9 from store items 1 to 6 (i - 3) once the store is inited, and store item 8 alone
        // makes all of slots 4 to 9 count, adding 6.
        int num = 0;
        for (int i = 0; i < 10; i++)
        {
            if (i > 3)
            {
                if ((DDDStoreManager.Instance.inited && DDDStoreManager.Instance.nonconsumables[i - 3].bought) || DDDStoreManager.Instance.nonconsumables[8].bought)
                {
                    num++;
                }
            }
            else if (Stats.IsTrainBuyed(i))
            {
                num++;
            }
        }
        user.trains = num;
    }

    void UpdateInformation() //Обновление информации 
    {
        user._id = "0";

        // The screenshot build writes fixed figures (level 59, rank picture 3) into Stats and
        // preferences, which the lines below then read; user.level is set only on the other path.
        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
        {
            curLevel = 59;
            Stats.Exp = 19601;
            curMoney = Stats.Exp;
            Stats.Level = curLevel;
            PlayerPrefsHelper.SetInt("persImage",3);
            PlayerPrefsHelper.SetInt("howNext", 60);
            Stats.Tickets = 37;
            Stats.Passangers = 1349;
            Stats.Trips = 721;
        }
        else
        {
            user.level = Stats.Level+1;
            curLevel = Stats.Level;
            curMoney = Stats.Exp;
        }

        // Stats.Level counts from zero, so the label adds one; level 0 reads 1.
        MainLevel.text = "" + (curLevel + 1);
        user.gold = Stats.Gold;
        user.trips = Stats.Trips;
        user.passengers = Stats.Passangers;
        user.tickets = Stats.Tickets;
        user.online = true;
        user.name = PlayerPrefsHelper.GetString("namePlayer", "Player");
        Trips.text = "" + user.trips;
        Passengers.text = "" + user.passengers;
        Tickets.text = "" + user.tickets;

        int num = 0;
        for (int i = 0; i < 10; i++)
        {
            if (i > 3)
            {
                // This loop skips the store slots while there is no store manager, so only slots 0
                // to 3 can count then.
                if (DDDStoreManager.Instance)
                {
                    if ((DDDStoreManager.Instance.inited && DDDStoreManager.Instance.nonconsumables[i - 3].bought) || DDDStoreManager.Instance.nonconsumables[8].bought)
                    {
                        num++;
                    }
                }
            }
            else if (Stats.IsTrainBuyed(i))
            {
                num++;
            }
        }
        user.trains = num;
        user.pass_mod = (int) Stats.MainPassMood;
        zvanie = PlayerPrefsHelper.GetInt("persImage", 0);
        // Only Pers is cleared first; in the other three arrays the chosen index is switched on
        // and the others are left as they are.
        ZvanieStatisticWindow[zvanie].enabled = true;
        ZvanieMain[zvanie].enabled = true;
        foreach (var item1 in Pers)//убираем лишние картинки
        {
            item1.enabled = false;
        }

        Pers[zvanie].enabled = true;
        Avatar[zvanie].enabled = true;

        

        // From level 58 up, howNext is left as stored and the bar uses the level-59 threshold:
        // level 10 divides by lvlCur[10], while levels 58 and 59 both divide by lvlCur[59].
        if (curLevel < 58)
        {
            var howNewThis = UtilSkill.Instance.HowNextRank(curLevel);
            PlayerPrefsHelper.SetInt("howNext",howNewThis);
        }

        if (curLevel < 58)
            targetMoney = UtilSkill.Instance.lvlCur[curLevel];
        else
            targetMoney = UtilSkill.Instance.lvlCur[59];


        // Both bars get the same ratio; 500 experience against a 1000 threshold fills each
        // halfway.
        FillMainScreen.fillAmount = curMoney / targetMoney;
        FillLevel.fillAmount =  curMoney / targetMoney;
    }

    public float CountNum(float value, float n)
    {
        // n * 2 / n comes to 2 for any nonzero n, so each call adds 2 until value reaches n; value
        // 9 with n 10 returns 11, and the next call returns 10.
        float speed = n * 2 / n;
        if (value < n)
        {
            value += speed;
            return value;
        }
        else
        {
            value = n;
            return value;
        }
    }

    public string GetNameRank(int index)
    {
        // Indices 0 to 3 map to localized rank titles; any other index is logged and s is returned
        // unchanged.
        string s = "";
        switch (index)
        {
            case 0:
                s = Localizator.GetString("zvanie_3class");
                break;
            case 1:
                s = Localizator.GetString("zvanie_2class");
                break;
            case 2:
                s = Localizator.GetString("zvanie_chief");
                break;
            case 3:
                s = Localizator.GetString("zvanie_superior");
                break;
            default:
                CDebug.Log("С индексами для звания в GetNameRank что-то пошло не так.");
                break;
        }
        return s;
    }
    
    /// <summary>
    /// Анимирует счётчики статистики пользователя
    /// </summary>
    /// <param name="user"> юзверь</param>
    private IEnumerator CountLerp(UserProfile user)
    {
        // Uses unscaled time, so the count takes two seconds even while Time.timeScale is 0.
        float start = 0;
        float end = Time.unscaledTime + 2f;
        tripsCur = user.trips;
        passCur = user.passengers;
        ticketsCur = user.tickets;
        moodCur = user.pass_mod;
        while (Time.unscaledTime < end) 
        {
            // t rises from 0 to 1 over the two seconds: half a second in, 1.5 s remain, so t = 1 -
            // 0.75 = 0.25, and 720 trips show as 180.
            float t = (end - Time.unscaledTime)/2;
            t = 1-t;

            Trips.text = "" + (int)(Mathf.Lerp(start, tripsCur, t));
            MoodPass.text = "" + (int)(Mathf.Lerp(start, moodCur, t)) + "%";
            Passengers.text = "" + (int)(Mathf.Lerp(start, passCur, t));
            Tickets.text = "" + (int)(Mathf.Lerp(start, ticketsCur, t));

            yield return null;
        } 
        // The exact totals are written after the loop because the last frame inside it can stop
        // short of t = 1.
        Trips.text = "" + tripsCur;
        MoodPass.text = "" + moodCur + "%";
        Passengers.text = "" + passCur;
        Tickets.text = "" + ticketsCur;
    }
}
