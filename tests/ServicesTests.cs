// The menu's services (JOBS.md M7-M14), played through the menu scene as the player does.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test starts the menu from Play.Fresh, uses the Play helpers imported statically, and calls
/// Done last to check exceptions, quit the player and restore reachability.
/// </summary>
public class ServicesTests
{
    static void Click(string name) => Find<Button>(name).onClick.Invoke();
    /// <summary>
    /// The search includes inactive children and takes the first Text with that name. First throws
    /// if none matches.
    /// </summary>
    static string Text(string parent, string name) => Find<Transform>(parent).GetComponentsInChildren<Text>(true).First(t => t.name == name).text;

    /// <summary>A menu started again on a profile that the setup has written.</summary>
    static string Started(Action setup)
    {
        // Fresh returns the profile directory. Setup writes into it, and Restart starts the menu
        // again on that directory so the menu reads the written values at start.
        string dir = Play.Fresh();
        setup();
        Play.Restart(dir);
        EngineHost.Run(1f);
        return dir;
    }

    /// <summary>
    /// activeInHierarchy is false when the object or any parent is inactive.
    /// </summary>
    static bool Shown(string name) => Find<Transform>(name).gameObject.activeInHierarchy;

    static void Done()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
        // Reachability goes back to LAN, so an offline test does not leave the next one offline.
        EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
    }

    [Fact]
    public void ProfileShowsTheTotalsTheRankAndTheSavedName()
    {
        string dir = Started(() =>
        {
            Stats.Exp = 3200; Stats.Trips = 12; Stats.Passangers = 340; Stats.Tickets = 3; Stats.MainPassMood = 75;
            Stats.Gold = 20; Stats.Silver = 500;
            UtilSkill.Instance.QuickRes(0); // the level from experience, as the end of a ride counts it
        });
        Click("ProfileButton");
        EngineHost.Run(2.5f);
        // 3200 experience gives level 15.
        Assert.Equal("15", StatisticPlayer.Instance.MainLevel.text);
        Assert.Equal(new[] { "12", "340", "3", "75%" }, new[] { "Trips", "Passengers", "Tickets", "MoodPass" }.Select(n => Text("Statistic", n)));
        Assert.Equal(Localizator.GetString("zvanie_2class"), Text("Profile", "RankName"));
        Assert.Equal("15 " + Localizator.GetString("Level"), Text("Profile", "Level0"));
        // At 3200 experience the progress toward level 16 is about 44 to 45 percent.
        Assert.InRange(Find<Image>("LevelProgress0").fillAmount, 0.44f, 0.45f);
        Assert.Equal(new[] { "500", "20" }, new[] { "Silver", "Gold" }.Select(n => Text("Money", n)));
        // The empty-name attempt leaves the default "Player".
        Play.Command("type NameField"); // no name: its OK button stays off
        Play.Command("click OkName");
        Assert.Equal("Player", Stats.NamePlayer);
        Play.Command("type NameField Alexander");
        Play.Command("click OkName");
        // Restarting on the same directory shows the name came from the saved profile, not from
        // memory.
        Play.Restart(dir);
        EngineHost.Run(0.1f);
        Click("ProfileButton");
        EngineHost.Run(0.1f);
        Assert.Equal("Alexander", Text("Profile", "Name0"));
        Done();
    }

    /// <summary>
    /// Cases as experience, then shown level, the rank's text key and the level shown for the next
    /// rank: 0 gives 1, 3000 gives 14, 10600 gives 40 and 19000 gives 60.
    /// </summary>
    [Theory]
    [InlineData(0, 1, "zvanie_3class", 15)]
    [InlineData(3000, 14, "zvanie_3class", 15)]
    [InlineData(10600, 40, "zvanie_chief", 60)]
    [InlineData(19000, 60, "zvanie_superior", 60)]
    public void TheRankFollowsTheLevelThatExperienceReaches(int exp, int shownLevel, string rank, int nextRank)
    {
        Started(() => { Stats.Exp = exp; UtilSkill.Instance.QuickRes(0); });
        Click("ProfileButton");
        EngineHost.Run(0.1f);
        Assert.Equal("" + shownLevel, StatisticPlayer.Instance.MainLevel.text);
        Assert.Equal(Localizator.GetString(rank), Text("Profile", "RankName"));
        Assert.EndsWith("" + nextRank, Text("Profile", "NextRank"));
        Done();
    }

    [Fact]
    public void AnEmptyNameKeepsTheSavedOne()
    {
        Started(() => Stats.NamePlayer = "Neo");
        Click("ProfileButton");
        EngineHost.Run(0.1f);
        // Typing an empty value leaves both the saved name and the field's text as they were.
        Play.Command("type NameInput");
        Assert.Equal("Neo", Stats.NamePlayer);
        Assert.Equal("Neo", Find<InputField>("NameInput").text);
        Done();
    }

    [Fact]
    public void LeaderboardRanksThePlayerAmongGeneratedRivals()
    {
        Play.Fresh();
        EngineHost.Run(1f);
        Click("LeaderboardButton");
        // The loading panel shows at once. The board must replace it within 3.5 s.
        Assert.True(Shown("LeaderboardLoading"));
        Assert.True(EngineHost.RunUntil(() => Shown("Leaderboard"), 3.5f));
        Assert.False(Shown("LeaderboardLoading"));
        var rows = LeaderBoardController.Instance.VipTopContent.GetComponentsInChildren<TopProfileUnit>();
        // The first seven rows carry ranks 4 to 10.
        Assert.Equal(new[] { "4", "5", "6", "7", "8", "9", "10" }, rows.Take(7).Select(r => r.rank.text));
        // Podium levels are the first space-separated part of their text. Row levels are plain
        // numbers. Together they must never rise down the board.
        var levels = LeaderBoardController.Instance.topStand.Select(s => int.Parse(s.level.text.Split(' ')[0])).Concat(rows.Take(7).Select(r => int.Parse(r.level.text))).ToArray();
        Assert.Equal(levels.OrderByDescending(l => l), levels);
        Assert.StartsWith("1. ", LeaderBoardController.Instance.topStand[0].name.text);
        // The player's own row comes last, highlighted, and ranked beyond 10.
        var me = rows.Last();
        Assert.Equal("Player", me.name.text);
        Assert.True(me.highlight.activeSelf);
        Assert.True(int.Parse(me.rank.text) > 10);
        Play.Command("click OpenProfile"); // the first rival's row
        Assert.Equal(rows[0].name.text, Text("ProfileUI", "Name"));
        Assert.True(LeaderBoardController.Instance.profileUI.profileUI.activeSelf);
        Done();
    }

    [Fact]
    public void TheBoardShowsThePlayersLevelAfterARide()
    {
        Play.Fresh();
        EngineHost.Run(1f);
        Click("LeaderboardButton");
        EngineHost.Run(3.5f);
        // The experience changes after the board has been shown once. Showing 15 on the second
        // opening means the board reads the level again on load.
        Stats.Exp = 3200;
        UtilSkill.Instance.QuickRes(0);
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        EngineHost.Run(1f);
        Click("LeaderboardButton");
        EngineHost.Run(3.5f);
        Assert.Equal("15", LeaderBoardController.Instance.VipTopContent.GetComponentsInChildren<TopProfileUnit>().Last().level.text);
        Done();
    }

    [Fact]
    public void OfflineTheLeaderboardStaysClosedAndTheAlarmPlays()
    {
        // The host is set offline before the menu starts, so the first start already sees no
        // network.
        EngineHost.SetReachability(NetworkReachability.NotReachable);
        Play.Fresh();
        EngineHost.Run(1f);
        Click("LeaderboardButton");
        EngineHost.Run(3.5f);
        Assert.False(Shown("Leaderboard"));
        Assert.False(Shown("LeaderboardLoading"));
        // A tween factor above 0 means the alarm tween has run.
        Assert.True(HelperAlarm.Instance.ts.tweenFactor > 0);
        Done();
    }

    [Fact]
    public void WeeklyGraphsShowTripsTicketsAndMoodPerDay()
    {
        Started(() =>
        {
            // First day two days ago, last today and count 2 mean slots 0 to 2 hold data.
            PlayerPrefsHelper.SetString("FIRSTGRAPHDAY", DateTime.Today.AddDays(-2).ToString());
            PlayerPrefsHelper.SetString("LASTGRAPHDAY", DateTime.Today.ToString());
            PlayerPrefsHelper.SetInt("GraphCount", 2);
            float[] trips = { 3, 5, 4 }, mood = { 80, 90, 70 };
            for (int day = 0; day < 3; day++) { Stats.SetDayGraph("DayTrips", day, trips[day]); Stats.SetDayGraph("DayMood", day, mood[day]); }
        });
        Click("GraphsButton");
        EngineHost.Run(1.5f);
        // Date0 is the first day and Date6 six days later, which is today plus 4.
        Assert.Equal(DateTime.Today.AddDays(-2).ToString("dd.MM"), Text("StatWindow", "Date0"));
        Assert.Equal(DateTime.Today.AddDays(4).ToString("dd.MM"), Text("StatWindow", "Date6"));
        var bars = Enumerable.Range(0, 7).Select(d => Find<ItemData>("Day" + d)).ToArray();
        Assert.Equal("5", GraphsManager.Instance.MaxGraph.text);
        // Bars are scaled by the week's highest value, 5: 3/5 = 0.6, 5/5 = 1, 4/5 = 0.8. Empty
        // days stay 0.
        Assert.Equal(new[] { 0.6f, 1f, 0.8f, 0, 0, 0, 0 }, bars.Select(b => (float)Math.Round(b.SliderData.value, 2)));
        // Only days with data show a handle.
        Assert.Equal(new[] { true, true, true, false }, bars.Take(4).Select(b => b.HandleData.enabled));
        Assert.True(Shown("RepostButton"));
        Click("MoodLabelButton");
        EngineHost.Run(1.5f);
        // The mood graph uses its own highest value, 90, and shows percentages.
        Assert.Equal("90%", GraphsManager.Instance.MaxGraph.text);
        Assert.Equal("70%", bars[2].HandleData.text);
        Assert.False(Shown("RepostButton"));
        Done();
    }

    /// <summary>
    /// Cases as days since the last save, its slot and the expected week. With 0 and 2, slots 0 to
    /// 2 hold 1, 2, 3 and today's 9 replaces slot 2. With 2 and 2, today falls two slots later, at
    /// 4, and slot 3 stays 0. With -1, a last day in the future, the week starts over with 9 in
    /// slot 0.
    /// </summary>
    [Theory]
    [InlineData(0, 2, "1,2,9,0,0,0,0")]
    [InlineData(2, 2, "1,2,3,0,9,0,0")]
    [InlineData(3, 5, "3,4,5,6,0,0,9")]
    [InlineData(6, 6, "9,0,0,0,0,0,0")]
    [InlineData(8, 2, "0,0,0,0,0,0,9")]
    [InlineData(-1, 2, "9,0,0,0,0,0,0")]
    public void ADaysTotalGoesToItsSlotOfTheWeek(int daysSinceLastSave, int slot, string week)
    {
        Play.Fresh();
        EngineHost.Run(0.5f);
        PlayerPrefsHelper.SetString("LASTGRAPHDAY", DateTime.Today.AddDays(-daysSinceLastSave).ToString());
        PlayerPrefsHelper.SetString("FIRSTGRAPHDAY", DateTime.Today.AddDays(-daysSinceLastSave - slot).ToString());
        PlayerPrefsHelper.SetInt("GraphCount", slot);
        // Slots 0 to slot are filled with their index plus one.
        for (int day = 0; day <= slot; day++) Stats.SetDayGraph("DayTrips", day, day + 1);
        DataGraphManager.Instance.SetToday("DayTrips", 9);
        Assert.Equal(week, string.Join(",", Enumerable.Range(0, 7).Select(d => Stats.GetDayGraph("DayTrips", d))));
        Done();
    }

    [Fact]
    public void TodaysBarAddsUpTheRidesOfTheDay_LastInAWeekThatMovedOn()
    {
        Play.Fresh();
        Stats.SetGameTrain("81-714.1");
        // The week as rides left it two days ago, in its sixth slot.
        PlayerPrefsHelper.SetString("FIRSTGRAPHDAY", DateTime.Today.AddDays(-7).ToString());
        PlayerPrefsHelper.SetString("LASTGRAPHDAY", DateTime.Today.AddDays(-2).ToString());
        PlayerPrefsHelper.SetInt("GraphCount", 5);
        for (int day = 0; day < 6; day++) Stats.SetDayGraph("DayTrips", day, day + 1);
        for (int ride = 0; ride < 2; ride++)
        {
            CustomLevelLoader.LoadLevel("game");
            Assert.True(EngineHost.RunUntil(() => Train.player && Train.player.gameObject.scene.name == "game", 5));
            RideScene.Skip.onClick.Invoke();
            Play.Levers(1, 0);
            Assert.True(EngineHost.RunUntil(() => Train.player.trainController.speed > 9.5f, 60));
            // The lever drops to 0.3 once past 9.5 m/s. With the full-power stretch before it,
            // each ride collects one fine.
            Play.Command("set SpeedLever 0.3"); // one fine on the way
            // The choose canvas at the end of the line may take up to 300 s to show.
            Assert.True(EngineHost.RunUntil(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 300));
            RideScene.Finish.onClick.Invoke();
            UICoinCounter.Instance.BtnsWin[0].GetComponent<Button>().onClick.Invoke(); // back to the menu
            EngineHost.Run(1f);
        }
        Click("GraphsButton");
        EngineHost.Run(1.5f);
        // Two rides give two trips and one ticket each.
        Assert.Equal((2, 2), (Stats.Trips, Stats.Tickets));
        Assert.Equal((DateTime.Today.AddDays(-6).ToString("dd.MM"), DateTime.Today.ToString("dd.MM")), (Text("StatWindow", "Date0"), Text("StatWindow", "Date6")));
        // Moved on by one day, old slots 1 to 5 (2 to 6) shift down, yesterday is 0, and today
        // holds both rides' trips, 2.
        Assert.Equal("2,3,4,5,6,0,2", string.Join(",", Enumerable.Range(0, 7).Select(d => Find<ItemData>("Day" + d).HandleData.text)));
        Click("TicketsLabelButton");
        EngineHost.Run(1.5f);
        Assert.Equal("2", Find<ItemData>("Day6").HandleData.text);
        Done();
    }

    [Fact]
    public void AMissionReachedPaysItsSilverOnceAndShowsDone()
    {
        string dir = Play.Fresh();
        EngineHost.Run(1f);
        // The horn goal is drawn between 3 and 7. After Restart it must be the same, so the goal
        // is saved with the profile.
        int goal = EngineHost.FindAll<HornTask>().Single().Koef;
        Assert.InRange(goal, 3, 7);
        Play.Restart(dir);
        EngineHost.Run(1f);
        Assert.Equal(goal, EngineHost.FindAll<HornTask>().Single().Koef);
        Click("MissionsButton");
        var rows = Find<Transform>("List").GetComponentsInChildren<itemInterfaceTask>();
        Assert.Equal(7, rows.Length);
        Assert.Equal($"Sound the horn {goal} times", rows[0].Description.text);
        for (int id = 1; id < 7; id++) PlayerPrefsHelper.SetBool("Mission" + id + "Done", true); // only the horn mission pays here
        CustomLevelLoader.LoadLevel("game1");
        Assert.True(EngineHost.RunUntil(() => Horn.Instance, 5f));
        // Two taps beyond the goal, 2 s apart, check that extra horns do not pay again.
        for (int i = 0; i < goal + 2; i++) { EngineHost.Tap(KeyCode.H); EngineHost.Run(2f); }
        Assert.Equal(40, Stats.Silver);
        Assert.True(MissionsInteface.Instance.Window.activeSelf);
        Assert.Equal("+40", MissionsInteface.Instance.Silver.text);
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        EngineHost.Run(1f);
        Assert.True(Find<Transform>("List").GetComponentsInChildren<itemInterfaceTask>(true)[0].DoneMark.activeSelf);
        // Horn events in the menu after completion leave the silver at 40.
        for (int i = 0; i < goal; i++) EventAgregator.Invoke("Horn");
        Assert.Equal(40, Stats.Silver);
        Done();
    }

    [Theory]
    [InlineData(1, false)] // done on an earlier day: open again, counting from 0
    [InlineData(0, true)]  // done today: it stays done
    public void TheMissionsStartOverOnTheFirstStartOfADay(int daysAgo, bool done)
    {
        string dir = Play.Fresh();
        EngineHost.Run(1f);
        // Mission 0 is marked done with 5 horns counted, stamped daysAgo days back. The restart
        // decides whether that carries over.
        PlayerPrefsHelper.SetBool("Mission0Done", true);
        PlayerPrefsHelper.SetInt("HornsMission", 5);
        PlayerPrefsHelper.SetString("MissionsDay", DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd"));
        Play.Restart(dir);
        EngineHost.Run(1f);
        var horn = EngineHost.FindAll<HornTask>().Single();
        Assert.Equal((done, done ? 5 : 0), (horn.Done, horn.NumHorns));
        Play.Command("click MissionsButton");
        var row = Find<Transform>("List").GetComponentsInChildren<itemInterfaceTask>()[0];
        Assert.Equal((done, $"Sound the horn {horn.Koef} times"), (row.DoneMark.activeSelf, row.Description.text));
        Done();
    }

    /// <summary>
    /// The loop plus the final signal fire Koef + beyondGoal times. For PassengerTick with Koef 3
    /// that is three signals, still not done, then a fourth that completes it.
    /// </summary>
    [Theory]
    [InlineData("MicMission", typeof(MicrophoneTask), 0)]
    [InlineData(EventSignal.PassengerTick, typeof(PassangersTask), 1)]
    public void AMissionIsDoneWhenItsCountReachesItsGoal(string signal, Type task, int beyondGoal)
    {
        Play.Fresh();
        EngineHost.Run(3.5f);
        var mission = (BaseTask)EngineHost.FindAll<BaseTask>().Single(t => t.GetType() == task);
        for (int i = 1; i < mission.Koef + beyondGoal; i++) EventAgregator.Invoke(signal);
        Assert.False(mission.Done);
        EventAgregator.Invoke(signal);
        Assert.True(mission.Done);
        // The pay added to silver equals the mission's Gold value.
        Assert.Equal(mission.Gold, Stats.Silver);
        Done();
    }

    [Fact]
    public void TheTripsMissionCountsTheTripsOfEveryRide()
    {
        Play.Fresh();
        EngineHost.Run(1f);
        int goal = EngineHost.FindAll<MoreTripsTask>().Single().Koef;
        Assert.InRange(goal, 2, 3);
        // Every mission except id 2 is marked done, so only that one can pay.
        for (int id = 0; id < 7; id++) if (id != 2) PlayerPrefsHelper.SetBool("Mission" + id + "Done", true); // only the trips mission pays here
        for (int trip = 0; trip < goal; trip++)
        {
            Assert.Equal(0, Stats.Silver);
            CustomLevelLoader.LoadLevel("game1");
            Assert.True(EngineHost.RunUntil(() => Horn.Instance, 5f));
            EngineHost.Run(1f);
            // Raising MoreTrips by hand stands in for the ride's end, once per trip.
            EventAgregator.Invoke("MoreTrips"); // as the end of the ride raises it
        }
        Assert.Equal(60, Stats.Silver);
        Assert.Equal("+60", MissionsInteface.Instance.Silver.text);
        Done();
    }

    [Fact]
    public void TheLineMissionIsDoneOnReturnFromThatLine()
    {
        Play.Fresh();
        EngineHost.Run(1f);
        // Setting the spawner to the task's line number minus one makes the menu, on reload, act
        // as if that line was just ridden.
        TrainSpawnManager.currentSpawner = EngineHost.FindAll<SelectLineTask>().Single().Koef - 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        EngineHost.Run(1f);
        Assert.True(EngineHost.FindAll<SelectLineTask>().Single().Done);
        Assert.Equal(30, Stats.Silver);
        // Resetting to -1 keeps the next test's menu from seeing a ride.
        TrainSpawnManager.currentSpawner = -1;
        Done();
    }

    [Fact]
    public void TheDailyBonusOpensOnceADayWhenOnline()
    {
        string dir = Play.Fresh();
        EngineHost.Run(1f);
        // The first start on a new profile shows no bonus. The next start the same day does, after
        // its load screen, and a third does not.
        Assert.False(Shown("BonusWindow"));
        Play.Restart(dir);
        Assert.True(Shown("LoadScreen"));
        EngineHost.Run(1f);
        Assert.False(Shown("LoadScreen"));
        Assert.True(Shown("BonusWindow"));
        Play.Restart(dir);
        EngineHost.Run(1f);
        Assert.False(Shown("BonusWindow"));
        Done();
    }

    [Fact]
    public void OfflineTheDailyBonusWaitsForAnOnlineStart()
    {
        string dir = Play.Fresh();
        // Offline, the restart shows neither load screen nor bonus. The bonus is still owed, and
        // the next online start shows it.
        EngineHost.SetReachability(NetworkReachability.NotReachable);
        Play.Restart(dir);
        EngineHost.Run(1f);
        Assert.False(Shown("LoadScreen"));
        Assert.False(Shown("BonusWindow"));
        EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        Play.Restart(dir);
        EngineHost.Run(1f);
        Assert.True(Shown("BonusWindow"));
        Done();
    }

    /// <summary>
    /// Cases as swipe, roll seconds, gold and silver. 50 pays nothing and leaves the window open.
    /// 150, 300 and 500 roll for 2, 3 and 4 s and pay more. A swipe of -300 pays the same as 300
    /// would, so direction does not count.
    /// </summary>
    [Theory]
    [InlineData(50, 0, 0, 0)]
    [InlineData(150, 2, 10, 150)]
    [InlineData(-300, 3, 20, 300)]
    [InlineData(500, 4, 30, 450)]
    public void ASwipePaysTheBonusByItsSpeedAndClosesTheWindow(float swipe, float rollSeconds, int gold, int silver)
    {
        string dir = Play.Fresh();
        Play.Restart(dir);
        EngineHost.Run(1f);
        var bonus = Find<SwipeDailyBonus>("BonusWindow");
        Play.Command($"swipe BonusWindow {-swipe} 10");
        Assert.Equal(rollSeconds > 0, bonus.TweenSwipe.enabled);
        if (rollSeconds > 0) Assert.Equal(rollSeconds, bonus.TweenSwipe.duration);
        Assert.Equal((gold, silver, rollSeconds == 0), (Stats.Gold, Stats.Silver, Shown("BonusWindow")));
        Done();
    }

    [Fact]
    public void NoAdIsReadySoTheVideoWindowSaysSoAndTheCooldownCountsDown()
    {
        Play.Fresh();
        EngineHost.Run(0.5f);
        // With no ad loaded, the reward window shows the not-loaded panel, hides the level
        // container and pays no gold.
        Click("GoldForVideo");
        EngineHost.Run(1.5f);
        Assert.True(Shown("RewardWindow"));
        Assert.False(Shown("LevelContainer"));
        Assert.Equal(new[] { false, true, false }, new[] { "Watch", "NotLoaded", "NoInternet" }.Select(Shown));
        Click("CloseReward");
        Assert.False(Shown("RewardWindow"));
        Assert.True(Shown("LevelContainer"));
        Assert.Equal(0, Stats.Gold);
        Done();
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(70, false)]
    public void TheRewardCooldownRunsForAnHourFromTheSavedStart(int minutesAgo, bool running)
    {
        // The cooldown start is saved as six separate int prefs.
        var start = DateTime.Now.AddMinutes(-minutesAgo);
        Started(() =>
        {
            PlayerPrefs.SetInt("timerReward", 1);
            PlayerPrefs.SetInt("yrR", start.Year); PlayerPrefs.SetInt("mhR", start.Month); PlayerPrefs.SetInt("dyR", start.Day);
            PlayerPrefs.SetInt("hrR", start.Hour); PlayerPrefs.SetInt("meR", start.Minute); PlayerPrefs.SetInt("sdR", start.Second);
        });
        // Started 10 minutes ago leaves about 50 minutes, so the timer shows. 70 minutes is past
        // the hour, so the flag is cleared and the video button returns.
        Assert.Equal(running, Shown("Cooldown"));
        Assert.Equal(!running, Shown("GoldForVideo"));
        Assert.Equal(running ? 1 : 0, PlayerPrefs.GetInt("timerReward", 0));
        if (running)
        {
            var left = TimeSpan.Parse(Text("RewardTimer", "CooldownTime"));
            Assert.InRange(left.TotalMinutes, 49.9, 50);
            // A real 1.1 s sleep lets the wall clock pass a whole second before the next frame, so
            // the shown time must have gone down.
            Thread.Sleep(1100);
            EngineHost.Run(1f);
            Assert.True(TimeSpan.Parse(Text("RewardTimer", "CooldownTime")) < left);
        }
        Done();
    }

    [Fact]
    public void ASaleCountsDownWhileItsDateHoldsAndLocksWhenItPasses()
    {
        Play.Fresh();
        EngineHost.Run(1.5f);
        var train = Find<LimitedActivator>("LimitedTrain");
        // The sale ends seven days from today's midnight. The timer starts with two-digit days and
        // hours.
        var left = DateTime.Today.AddDays(7) - DateTime.Now;
        Assert.StartsWith(left.Days.ToString("00") + "d. " + left.Hours.ToString("00"), train.TimerItem.text);
        Assert.False(train.Lock.activeSelf);
        Assert.True(Shown("SaleBadge"));
        var now = DateTime.Now.AddSeconds(-1);
        var sale = SalesManager.Instance;
        // Moving the end to a second ago must lock the train, stop its timer and end the sale
        // within 1.5 s.
        sale.year = now.Year; sale.month = now.Month; sale.day = now.Day; sale.hour = now.Hour; sale.min = now.Minute; sale.sec = now.Second;
        EngineHost.Run(1.5f);
        Assert.True(train.Lock.activeSelf);
        Assert.False(train.TimerItem.enabled);
        Assert.False(sale.showSales);
        Done();
    }

    [Theory]
    [InlineData(-1, false)]
    [InlineData(50, true)]
    [InlineData(51, false)]
    public void ASaleRunsOnlyInTheFiftyDaysBeforeItsEnd(int daysLeft, bool runs)
    {
        Play.Fresh();
        EngineHost.Run(0.5f);
        // The end lies daysLeft days plus a minute ahead: -1 has passed, 50 is inside the window,
        // 51 is too early.
        var end = DateTime.Now.AddDays(daysLeft).AddMinutes(1);
        var sale = SalesManager.Instance;
        sale.year = end.Year; sale.month = end.Month; sale.day = end.Day; sale.hour = end.Hour; sale.min = end.Minute; sale.sec = end.Second;
        // Deactivating and reactivating both objects makes them take up the new end date.
        sale.gameObject.SetActive(false);
        sale.gameObject.SetActive(true);
        Find<Transform>("LimitedTrain").gameObject.SetActive(false);
        Find<Transform>("LimitedTrain").gameObject.SetActive(true);
        EngineHost.Run(0.5f);
        Assert.Equal(runs, sale.showSales);
        Assert.Equal(!runs, Find<LimitedActivator>("LimitedTrain").Lock.activeSelf);
        Done();
    }

    [Fact]
    public void LevelUpPaysTheGainedLevelsPrizesInGoldAndSilver()
    {
        Play.Fresh();
        EngineHost.Run(0.5f);
        Stats.Level = 5;
        // From level 5, a level-up of 2 pays 90 + 100 silver and 10 gold.
        EventAgregator.Invoke("LevelUp", 2);
        Assert.True(Shown("LevelUpWindow"));
        EngineHost.Run(2.5f);
        Assert.Equal(90 + 100, Stats.Silver);
        Assert.Equal(10, Stats.Gold);
        Assert.Equal(new[] { "190", "10" }, Find<Transform>("Prizes").GetComponentsInChildren<Text>().Select(t => t.text));
        // The digits show level 6, split into tens and ones.
        Assert.Equal("0", Text("LevelUpWindow", "TensText"));
        Assert.Equal("6", Text("LevelUpWindow", "OnesText"));
        EngineHost.Run(2.5f);
        Assert.True(Shown("Rotator")); // once the level has scrolled
        Click("Exit");
        Assert.False(Shown("LevelUpWindow"));
        // A second level up pays its own level's prize alone.
        Stats.Level = 6;
        EventAgregator.Invoke("LevelUp", 1);
        EngineHost.Run(1.5f);
        Assert.Equal((190 + 110, 10), (Stats.Silver, Stats.Gold));
        Done();
    }
}
