/*
 * Drives the end-of-run results screen for a train session. FinishGame hides the player train,
 * picks win or fail widgets from GameOver and calls StartCounters. StartCounters freezes time,
 * runs QuickRes to apply experience, silver and achievements to Stats, and sets state to
 * passangers. Update then counts passengers and tickets down one step at a time through
 * DecreaseValue on real time, so it keeps working with timeScale at 0, while the level bar eases
 * toward res. The reward window's Success event starts a second silver count-up, and ContinueWork
 * resumes play.
 */
using ch.sycoforge.Decal;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ext;

public class UICoinCounter : MonoBehaviour
{
    /// <summary>
    /// Set in Start; UICoinsLabelColorer calls AnimateProgress through it.
    /// </summary>
    public static UICoinCounter Instance;
    /// <summary>
    /// Stage of the counting sequence that Update drives: passangers, then tickets, then none.
    /// </summary>
    public transferState state;
    public GameObject FailWindow;
    public GameObject rewardFailContainer;
    public GameObject ExcuseNote;
    public GameObject ScoresWindow;
    public RewardGameplay reward;
    public GameObject[] BtnsWin;
    public GameObject[] BtnsFail;
    public Text Silver;
    public Image progressPlayer;
    public Text passangersCount;
    public Text ticketsCount;
    public Text goldCount;
    public Text targetNext;
    public Text LevelMain;
    public Text PassMood;
    public UITweener lvlUpTween;
    public GameObject Koef;
    public GameObject winText;
    public GameObject failText;
    public GameObject ChooseCanvas;
    public GameObject exitButtonInDepo;
    public Text machinistName;

    /// <summary>
    /// Seconds between counter steps at the start of each stage; DecreaseValue shortens the
    /// interval toward zero but never below minSpeed.
    /// </summary>
    public float speed;
    public float minSpeed;

    public AudioSource Win;

    /// <summary>
    /// Running point total for the countdown. SetData seeds it, QuickRes sets it to the gold gained
    /// this run, and DecreaseValue adds GetBalanceExp per passenger and subtracts TicketScore per
    /// ticket, clamped at zero. AnimateProgress compares it with the level thresholds.
    /// </summary>
    [HideInInspector]
    public int goldCountValue;

    /// <summary>
    /// When true, FinishGame shows the fail screen; Start resets it to false.
    /// </summary>
    [HideInInspector]
    public bool GameOver;

    /// <summary>
    /// Current interval in seconds between counter steps, reset to speed at each stage change.
    /// </summary>
    private float currSpeed;
    /// <summary>
    /// Remaining passengers and tickets still to count down; passRes and ticketsRes count up by the
    /// same steps for display.
    /// </summary>
    private int passangersCountValue;
    private int ticketsCountValue;
    private float startTime;
    /// <summary>
    /// Real time of the last counter step. It starts at zero, so the first step fires at once, and
    /// both stages share it.
    /// </summary>
    private float lastTimeMeasured;
    /// <summary>
    /// Length in real seconds of the Lerp coroutine's count-up.
    /// </summary>
    float duration = 1f;

    public enum transferState
    {
        tickets,
        passangers,
        none,
    }

    /// <summary>
    /// Zero-based level shown on screen, capped at 59, the highest index read from lvlCur; labels
    /// show curLevel + 1.
    /// </summary>
    private int curLevel;

    /// <summary>
    /// Target fill for progressPlayer, from 0 to 1 as produced by Mathf.InverseLerp.
    /// </summary>
    public float res;

    private int passRes;
    private int ticketsRes;

    /// <summary>
    /// Latches true on the first frame that both counting stages are done and GameController
    /// reports the finish.
    /// </summary>
    private bool endStat;
    // флаг который говорит повысился ли Level в данной сессии
    private bool levelUp;
    /// <summary>
    /// Stats.Level captured at the start of QuickRes, used to measure how many levels the run
    /// gained.
    /// </summary>
    private int levelNow;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps FinishReward from running while the
    /// object is disabled and stops handlers from piling up on re-enable.
    /// </summary>
    void OnEnable()
    {
        reward.Success += FinishReward;
    }

    void OnDisable()
    {
        reward.Success -= FinishReward;
    }

    /// <summary>
    /// Sets up the screen from Stats: player name, level label and next target. It then resets
    /// speed, res and GameOver for a new run.
    /// </summary>
    void Start()
    {
        ticketsCount.text = "0";
        machinistName.text = Stats.NamePlayer;
        Instance = this;
        curLevel = Stats.Level;
        // Clamping keeps the lvlCur lookups below inside the last entry; at the cap the target
        // stays on lvlCur[59].
        if (curLevel > 59)
            curLevel = 59;
        // Устанавливаем значения
        LevelMain.text = string.Empty + (curLevel + 1);
        if(curLevel < 59)
            targetNext.text = string.Empty + UtilSkill.Instance.lvlCur[curLevel];
        else
            targetNext.text = string.Empty + UtilSkill.Instance.lvlCur[59];

        ScoresWindow.SetActive(false);
        currSpeed = speed;
        res = 0;
        UtilSkill.Instance.lvlUpGame = true;
        UtilSkill.Instance.ChangeImagePers(curLevel);
        GameOver = false;
    }

    // увеличение/уменьшения полоски с пассажирами в зависимости от увеличения или уменьшения их количества
    public void AnimateProgress(bool increment)
    {
        // Called on each rise or fall of a watched counter label. On a rise, if goldCountValue has
        // reached the current level's threshold, it advances curLevel and refreshes the labels and
        // tween. On a fall below the threshold it may step back a level. Either way it then
        // recomputes res from Stats.Exp.
        if (curLevel > 59)
            curLevel = 59;
        if (increment)
        {
            // Example: with lvlCur[3] = 200 and goldCountValue 210, curLevel goes from 3 to 4 and
            // the target label shows lvlCur[4].
            if (goldCountValue >= UtilSkill.Instance.lvlCur[curLevel] && curLevel < 59)
            {
                curLevel++;
                // Because levelUp is never cleared, LevelUp fires at most once for this component,
                // and only if Stats.Level already exceeds levelNow; the payload is the number of
                // levels gained.
                if (!levelUp)
                {
                    levelUp = true;
                    if (levelNow < Stats.Level)
                    {
                        object result = Stats.Level - levelNow;
                        Debug.LogError("LevelUp");
                        EventAgregator.Invoke("LevelUp", result);
                    }
                }
                UtilSkill.Instance.lvlUpGame = true;
                UtilSkill.Instance.ChangeImagePers(curLevel);
                if (curLevel < 59)
                    targetNext.text = string.Empty + UtilSkill.Instance.lvlCur[curLevel];
                else
                    targetNext.text = string.Empty + UtilSkill.Instance.lvlCur[59];
                LevelMain.text = string.Empty + (curLevel + 1);
                // Resetting before playing makes the tween replay even if it ran before.
                lvlUpTween.ResetToBeginning();
                lvlUpTween.PlayForward();
            }
            AnimationKoef(Color.green, "+8");
            SoundPlayer.Instance.Play("passengers_load",0.3f);
        }
        else if (goldCountValue < UtilSkill.Instance.lvlCur[curLevel])
        {
            // Steps back only when some points remain, the level is above zero, and goldCountValue
            // has dropped to or below the previous level's threshold.
            if (goldCountValue > 0 && curLevel > 0 && goldCountValue <= UtilSkill.Instance.lvlCur[curLevel - 1])
            {
                curLevel--;
                targetNext.text = string.Empty + UtilSkill.Instance.lvlCur[curLevel++];
                LevelMain.text = string.Empty + (curLevel + 1);
                AnimationKoef(Color.red, "-5");
                Stats.Level = curLevel - 1;
                SoundPlayer.Instance.Play("speed_ticket",0.8f);
            }
        }
        if (curLevel > 59)
            curLevel = 59;
        // Progress within the current level runs from the previous threshold (0 at level 0) up to
        // lvlCur[Stats.Level]. If Exp is below that previous threshold, the saved LvlUpCostilExp
        // value is the lower bound instead. Example: thresholds 100 and 300 with Exp 200 give res
        // 0.5.
        if (Stats.Exp < (Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level - 1] : 0))
            res = Mathf.InverseLerp(PlayerPrefsHelper.GetInt("LvlUpCostilExp", 0), UtilSkill.Instance.lvlCur[Stats.Level], Stats.Exp);
        else
            res = Mathf.InverseLerp((Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level - 1] : 0), UtilSkill.Instance.lvlCur[Stats.Level], Stats.Exp);
        
    }

    /// <summary>
    /// Shows a short colored message such as +8 or -5 on the Koef object and replays its tween from
    /// the start.
    /// </summary>
    void AnimationKoef(Color curColor, string message)
    {
        Koef.GetComponent<Text>().text = message;
        Koef.GetComponent<Text>().color = curColor;
        Koef.GetComponent<UITweener>().ResetToBeginning();
        Koef.GetComponent<UITweener>().PlayForward();
    }

    /// <summary>
    /// Update still runs with timeScale at 0, which is why the bar uses unscaledDeltaTime and the
    /// counting uses real time.
    /// </summary>
    void Update()
    {
        // Redrawn from Stats.Level every frame, so this replaces whatever AnimateProgress last
        // wrote to the label.
        LevelMain.text = string.Empty + (Stats.Level + 1);

        if (state == transferState.passangers)
        {
            // Closes a fraction (5 times unscaled delta) of the remaining gap each frame, so the
            // bar eases toward res instead of jumping.
            progressPlayer.fillAmount = Mathf.Lerp(progressPlayer.fillAmount, res, 5*Time.unscaledDeltaTime);
            // When passengers run out, the stage switches to tickets and the interval is restored,
            // so tickets also start slowly.
            if (passangersCountValue <= 0)
            {
                passangersCountValue = 0;
                state = transferState.tickets;
                startTime = Time.realtimeSinceStartup;
                currSpeed = speed;
            }
            else
                passangersCountValue = DecreaseValue(passangersCountValue, true);
            passangersCount.text = passRes.ToString();
        }

        // A separate if rather than else lets ticket counting begin in the same frame the
        // passenger stage ends.
        if (state == transferState.tickets)
        {
            progressPlayer.fillAmount = Mathf.Lerp(progressPlayer.fillAmount, res, 5 * Time.unscaledDeltaTime);
            if (ticketsCountValue <= 0)
            {
                ticketsCountValue = 0;
                state = transferState.none;
                startTime = Time.realtimeSinceStartup;
                currSpeed = speed;
            }
            else
                ticketsCountValue = DecreaseValue(ticketsCountValue, false);
            ticketsCount.text = string.Empty + ticketsRes;
        }

        if (state == transferState.none)
        {
            if (GameController.Instance.FinishStatus && !endStat)
            {
                endStat = true;
            }
        }
    }

    /// <summary>
    /// Reads GameOver to choose the win or fail text and buttons, so callers must set it first.
    /// FinishStatus is set before StartCounters runs.
    /// </summary>
    public void FinishGame()
    {
        Train.player.gameObject.SetActive(false);
        GameController.Instance.FinishGame();
        GameController.Instance.FinishStatus = true;
        if (UserSettings.MusicEnabled)
        {
        }
        if (!GameOver)
        {
            winText.SetActive(true);
            failText.SetActive(false);
            foreach (var item in BtnsWin)
            {
                item.SetActive(true);
            }
            foreach (var item in BtnsFail)
            {
                item.SetActive(false);
            }
            // The first_time achievement is granted only on the win path.
            SteamStatsAndAchievements.SetAchiv(AchivData.first_time);
            CDebug.Log("Win");
        }
        else
        {
            winText.SetActive(false);
            failText.SetActive(true);
            foreach (var item in BtnsWin)
            {
                item.SetActive(false);
            }
            foreach (var item in BtnsFail)
            {
                item.SetActive(true);
            }
            CDebug.Log("Loose");
        }
        StartCounters();
    }

    void FinishSession()
    {
    }

    /// <summary>
    /// Performs at most one step per call. Once more than currSpeed real seconds have passed, it
    /// decrements value, bumps passRes (sum true) or ticketsRes, and adjusts goldCountValue. The
    /// interval then shrinks by Lerp toward 0, floored at minSpeed. Example: speed 0.2 with delta
    /// 0.02 gives a next interval of 0.196.
    /// </summary>
    int DecreaseValue(int value, bool sum)
    {
        float timePassed = Time.realtimeSinceStartup - lastTimeMeasured;

        int retVal = value;

        if (timePassed > currSpeed)
        {
            lastTimeMeasured = Time.realtimeSinceStartup;
            if (sum)
                passRes++;
            else
                ticketsRes++;
            currSpeed = Mathf.Lerp(currSpeed, 0, RealTime.deltaTime);
            if (currSpeed < minSpeed)
                currSpeed = minSpeed;

            retVal--;

            goldCountValue += sum ? Stats.GetBalanceExp() : -Stats.TicketScore;
            if (goldCountValue < 0)
                goldCountValue = 0;
        }

        return retVal;
    }

    /// <summary>
    /// Adds to the pending passenger count, while goldCountValue is overwritten with the given
    /// silver.
    /// </summary>
    public void SetData(int passangers, int silver)
    {
        passangersCountValue += passangers;
        goldCountValue = silver;
    }
    /// <summary>
    /// Начало подсчетов болей-млей
    /// </summary>
    void StartCounters()
    {
        // Pauses the other UI, shows the scores window unless in VR mode, and applies results via
        // QuickRes. It then starts the count-up and the passenger stage. timeScale 0 freezes
        // gameplay, while Update and the coroutines carry on using unscaled time.
        EndGameNextButton.Instance.OnPause();
		
		Timer.Instance.CheckTimeFinal();


        startTime = Time.realtimeSinceStartup;
        Silver.text = "0";
        if (VRModes.state != VRModes.State.VR)
        ScoresWindow.SetActive(true);

        QuickRes();


        // Lerp reads passangersCountValue and ticketsCountValue, so it has to start after QuickRes
        // fills them.
        StartCoroutine("Lerp");
        state = transferState.passangers;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Editor context-menu helper that fakes 50 transferred passengers and ends the game.
    /// </summary>
    [ContextMenu("TestEndGame")]
    public void TestEndgame()
    {
        GameController.Instance.passangersTransfered = 50;
        FinishGame();
    }

    // быстрый подсчет игры новый алгоритм
    public void QuickRes()
    {
        // Applies the session's results once: records achievements, adds Exp and Silver, runs
        // level-up handling, and fills the counters that Update and Lerp animate. levelNow is
        // captured first so later level changes can be compared with it.
        levelNow = Stats.Level;
        //Дебаг или настоящей количество перевезённых пассажиров
        passangersCountValue = GameController.Instance.passangersTransfered;

        // The passenger count feeds only the first tier whose saved progress is below its maximum:
        // beginner, then amateur, otherwise skilled_driver.
        if (PlayerPrefsHelper.GetInt(AchivData.beginner.id + "_progress", 0) < AchivData.beginner.max_progress)
        {
            SteamStatsAndAchievements.SetAchiv(AchivData.beginner, passangersCountValue);
        }
        else if (PlayerPrefsHelper.GetInt(AchivData.amateur.id + "_progress", 0) < AchivData.amateur.max_progress)
        {
            SteamStatsAndAchievements.SetAchiv(AchivData.amateur, passangersCountValue);
        }
        else
        {
            SteamStatsAndAchievements.SetAchiv(AchivData.skilled_driver, passangersCountValue);
        }

        ticketsCountValue = GameController.Instance.tickets;
        // A run with no tickets earns exemplary_driver.
        if (GameController.Instance.tickets == 0)
        {
            SteamStatsAndAchievements.SetAchiv(AchivData.exemplary_driver);
        }

        // Counts finished runs per train name in prefs; favorite_train is granted once the new
        // count exceeds its current_progress.
        int prefsProgress = PlayerPrefsHelper.GetInt("favorite_train" + Train.player.NameTrain, 0);
        Debug.LogError(prefsProgress);
        prefsProgress++;
        if (prefsProgress > AchivData.favorite_train.current_progress)
        {
            SteamStatsAndAchievements.SetAchiv(AchivData.favorite_train);
        }
        PlayerPrefsHelper.SetInt("favorite_train" + Train.player.NameTrain, prefsProgress);

        if(Stats.Exp < 0)
        {
            Stats.Exp = 0;
        }
        // Example: 20 passengers at 5 exp each and 2 tickets at TicketScore 10 add 80 exp.
        // Negative Exp is cleared both before and after the addition.
        Stats.Exp += passangersCountValue * Stats.GetBalanceExp() - ticketsCountValue * Stats.TicketScore;
        //передвигаем полоску к опренелённому уровню в зависимости от заработанных коинов за игру
        UtilSkill.Instance.QuickRes(curLevel);
        if(Stats.Exp < (Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level - 1] : 0))
            res = Mathf.InverseLerp(PlayerPrefsHelper.GetInt("LvlUpCostilExp",0), UtilSkill.Instance.lvlCur[Stats.Level], Stats.Exp);
        else
            res = Mathf.InverseLerp((Stats.Level != 0 ? UtilSkill.Instance.lvlCur[Stats.Level - 1] : 0), UtilSkill.Instance.lvlCur[Stats.Level], Stats.Exp);

        // Silver uses the per-passenger silver balance with the same ticket penalty and is floored
        // at zero; this amount goes to the reward window.
        int cof = passangersCountValue * Stats.GetBalanceSilver() - ticketsCountValue * Stats.TicketScore;

        if (cof < 0)
            cof = 0;


        Stats.Silver += cof;
        if (Stats.Silver < 0)
        {
            Stats.Silver = 0;
            cof = 0;
        }
        reward.ShowWindow(cof);
        if (Stats.Exp < 0)
            {
                Stats.Exp = 0;
            }
        
        UtilSkill.Instance.Game = true;
        // Gold is sampled before LvlUp, so the difference is the gold that level-ups granted this
        // run, which goldCount shows.
        int goldDefault = Stats.Gold;
        if (LvlUpController.Instance)
        {
            LvlUpController.Instance.LvlUp(levelNow, Stats.Level);
        }
        goldCountValue = Stats.Gold - goldDefault;
        goldCount.text = string.Empty + (Stats.Gold - goldDefault);
        goldCount.text = string.Empty + (Stats.Gold - goldDefault);
        goldCountValue = Stats.Gold - goldDefault;
        StartCoroutine(WaitEscape());
    }

    /// <summary>
    /// Runs until the object stops, opening the menu whenever Escape is pressed.
    /// </summary>
    IEnumerator WaitEscape()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                NGameMenu.Instance.OnMenuButton_Click();
            yield return null;
        }
    }

    /// <summary>
    /// Counts silver and passenger mood up from zero over duration real seconds. It then writes the
    /// exact final values, because the loop ends before t reaches 1. Mood comes from MoodManager
    /// when one exists, otherwise 0; a mood of 90 or more grants zen.
    /// </summary>
    IEnumerator Lerp()
    {
        // Uses the same formula as cof in QuickRes, floored at zero, so the shown figure matches
        // the silver earned.
        int nowSilver = passangersCountValue*Stats.GetBalanceSilver() - ticketsCountValue*Stats.TicketScore;
        if (nowSilver < 0)
            nowSilver = 0;
        float end = Time.unscaledTime + duration;
        if (Stats.Silver < 0)
            Stats.Silver = 0;
        float targetMood = 0;
        if (MoodManager.Instance != null) 
        {
            targetMood = MoodManager.Instance.SetFinalNumber();

            if(targetMood >= 90)
            {
                SteamStatsAndAchievements.SetAchiv(AchivData.zen);
            }
        }
            
        float targetTrips = GameController.Instance.tripsNow;
        while (Time.unscaledTime < end)
        {
            float t = (end - Time.unscaledTime) / duration;
            t = 1.0f - t;
            Silver.text = string.Empty + (int)(Mathf.Lerp(0, nowSilver, t));
            PassMood.text = string.Empty + (int)(Mathf.Lerp(0, targetMood, t)) + "%";
            yield return null;
        }
        PassMood.text = ((int)targetMood) + "%";
        Silver.text = nowSilver + "";
    }

    /// <summary>
    /// Adds the reward's nowCoins to Stats.Silver. It then counts the label from nowCoins up to
    /// coins over two real seconds and finishes exactly on coins.
    /// </summary>
    IEnumerator LerpReward(int coins)
    {
        Stats.Silver += reward.nowCoins;
        int targetSilver = Stats.Silver;
        SoundPlayer.Instance.Play("cashier",0.8f);
        float end = Time.unscaledTime + 2f;
        float targetTrips = GameController.Instance.tripsNow;
        while (Time.unscaledTime < end)
        {
            float t = (end - Time.unscaledTime) / (2f);
            t = 1.0f - t;
            Silver.text = string.Empty + (int)(Mathf.Lerp(reward.nowCoins, coins, t));
            yield return null;
        }
        Silver.text = coins + "";
    }

    /// <summary>
    /// Handler for reward.Success; the count-up target is twice nowCoins.
    /// </summary>
    public void FinishReward()
    {
        StartCoroutine("LerpReward", reward.nowCoins * 2);
    }

    /// <summary>
    /// Undoes the pause from StartCounters: clears FinishStatus, restores timeScale 1 and hides the
    /// scores window.
    /// </summary>
    public void ContinueWork()
    {
        GameController.Instance.FinishStatus = false;
        Time.timeScale = 1;
        ScoresWindow.SetActive(false);
    }

    void resetWin()
    {
        NGameMenu.Instance.winNow = false;
    }

    /// <summary>
    /// Zeros the passenger counters and GameController's transferred total; ticketsCountValue and
    /// goldCountValue are left as they are.
    /// </summary>
    public void ResetNumbers()
    {
        passangersCount.text = "0";
        passangersCountValue = 0;
        GameController.Instance.passangersTransfered = 0;
        passRes = 0;
        ticketsRes = 0;
    }

    /// <summary>
    /// Freezes time before showing the fail window.
    /// </summary>
    public void OpenFailContainer()
    {
        Time.timeScale = 0;
        FailWindow.SetActive(true);
        FailContainer.Instance.Activate();
    }

    /// <summary>
    /// Окно с кнопками: продолжить, мои записи, выход в меню.
    /// </summary>
    public void OpenRewardContainer()
    {
        NGameMenu.Instance.OnPauseButton_Click();
        EndGameNextButton.Instance.OnPause();
        rewardFailContainer.SetActive(true);
    }
    /// <summary>
    /// Окно с конкретным объяснительным.
    /// </summary>
    public void OpenExcuse()
    {
        NGameMenu.Instance.OnPauseButton_Click();
        EndGameNextButton.Instance.OnPause();
        ExcuseNote.SetActive(true);
        rewardFailContainer.SetActive(false);
    }

    public void CloseExcuse()
    {
        // GameOver is set before FinishGame, so this call shows the fail screen.
        rewardFailContainer.SetActive(false);
        GameOver = true;
        FinishGame();
    }

    /// <summary>
    /// Locking the doors makes UIDoorsButton hide its door controls while the choice canvas is
    /// open; CloseChoose reverses all three steps.
    /// </summary>
    public void OpenChoose()
    {
        ChooseCanvas.SetActive(true);
        UIDoorsButton.lockedDoors = true;
        EndGameNextButton.Instance.GameCanvas.SetActive(false);
    }

    public void CloseChoose()
    {
        ChooseCanvas.SetActive(false);
        UIDoorsButton.lockedDoors = false;
        EndGameNextButton.Instance.GameCanvas.SetActive(true);
    }

    public void ActivateExitButtonInDepo()
    {
        exitButtonInDepo.SetActive(true);
    }

    public void DeactivateExitButtonInDepo()
    {
        exitButtonInDepo.SetActive(false);
    }
}
