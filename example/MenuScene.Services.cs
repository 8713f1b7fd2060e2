// The menu's services: profile and rank, leaderboard, weekly graphs, daily missions, daily bonus,
// rewarded video and its timer, sales, level up (JOBS.md M7-M14). Objects, the Inspector values
// their classes read and buttons wired as in the scene; art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class MenuScene
{
    static partial void Services()
    {
        Profile();
        Leaderboard();
        Graphs();
        Missions(Canvas);
        DailyBonus();
        Rewarded();
        Sales();
        LevelUp();
    }

    static GameObject Go(string name, Transform parent, bool active = true) => SceneKit.Ui(name, parent, active);
    static T Ui<T>(string name, Transform parent) where T : Component => Go(name, parent).AddComponent<T>();
    static Text Txt(string name, Transform parent) => Ui<Text>(name, parent);
    static Image Img(string name, Transform parent) => Ui<Image>(name, parent);
    static T[] Row<T>(string name, Transform parent, int count, Func<string, Transform, T> make) =>
        Enumerable.Range(0, count).Select(i => make(name + i, parent)).ToArray();

    /// <summary>A button whose onClick calls the given methods, as wired in the Inspector.</summary>
    static Button Btn(string name, Transform parent, params UnityAction[] clicks)
    {
        var b = Ui<Button>(name, parent);
        foreach (var c in clicks) b.onClick.AddListener(c);
        return b;
    }

    static TweenTransform Tween(string name, Transform parent)
    {
        var t = Ui<TweenTransform>(name, parent);
        t.from = Go(name + "From", parent).transform;
        t.to = Go(name + "To", parent).transform;
        t.enabled = false;
        return t;
    }

    /// <summary>M7: level, rank and counters on the main screen and in the profile window; the name.</summary>
    static void Profile()
    {
        Ui<UtilSkill>("UtilSkill", Canvas).Check();
        var stats = Go("StatCanvas", Canvas, false).transform;
        var info = Go("InfoWindow", stats, false).transform;
        var top = Go("LevelTop", Canvas).transform;
        var sp = Ui<StatisticPlayer>("StatisticPlayer", Canvas);
        sp.user = new UserProfile();
        sp.Canvas = stats.gameObject;
        sp.InfoWindow = info.gameObject;
        sp.LevelTop = top.gameObject;
        sp.InfoBtnTrain = Go("InfoBtnTrain", Canvas, false);
        sp.SelectTrains = Go("SelectTrains", Canvas, false);
        sp.MainLevel = Txt("MainLevel", top);
        sp.FillMainScreen = Img("FillMainScreen", top);
        sp.ZvanieMain = Row("RankMain", top, 4, Img);
        sp.Trips = Txt("Trips", info);
        sp.Passengers = Txt("Passengers", info);
        sp.Tickets = Txt("Tickets", info);
        sp.MoodPass = Txt("MoodPass", info);
        sp.FillLevel = Img("FillLevel", info);
        sp.ZvanieStatisticWindow = Row("Rank", info, 4, Img);
        sp.Pers = Row("Pers", info, 4, Img);
        sp.Avatar = Row("Avatar", info, 4, Img);
        Btn("ProfileButton", top, sp.OpenInfo);
        Btn("CloseProfile", info, sp.CloseInfo);

        var money = Ui<GetMoneyUI>("Money", info);
        money.Silver = Txt("Silver", money.transform);
        money.Gold = Txt("Gold", money.transform);

        var page = Go("Profile", info).transform;
        var view = page.gameObject.AddComponent<PlayerProfileView>();
        view.nameInput = Ui<InputField>("NameInput", page);
        view.names = Row("Name", page, 2, Txt);
        view.trips = Txt("ProfileTrips", page);
        view.passangers = Txt("ProfilePassangers", page);
        view.tickets = Txt("ProfileTickets", page);
        view.mood = Txt("ProfileMood", page);
        view.levels = Row("Level", page, 1, Txt);
        view.rank = Txt("RankName", page);
        view.nextRankAvaibleAt = Txt("NextRank", page);
        view.rankImg = Img("RankImg", page);
        view.machinistImgs = Row("Machinist", page, 1, Img);
        view.rankSprites = Enumerable.Range(0, 4).Select(i => new Sprite()).ToList();
        view.machinistSprites = Enumerable.Range(0, 4).Select(i => new Sprite()).ToList();
        view.levelProgress = Row("LevelProgress", page, 1, Img);
        var manager = page.gameObject.AddComponent<PlayerProfileManager>();
        manager.user = new UserProfile();
        manager.view = view;

        var name = Ui<InputName>("NameField", info);
        name.inputParam = name.gameObject.AddComponent<InputField>();
        name.inputName = Txt("Text", name.transform);
        name.placeHolder = Txt("Placeholder", name.transform);
        name.inputParam.onEndEdit.AddListener(text => name.SetInfo());
    }

    /// <summary>M8: the board opens after a short load with the player among generated rivals.</summary>
    static void Leaderboard()
    {
        var unit = Go("TopProfileUnit", null);
        var u = unit.AddComponent<TopProfileUnit>();
        u.rank = Txt("Rank", unit.transform);
        u.name = Txt("Name", unit.transform);
        u.level = Txt("Level", unit.transform);
        u.gold = Txt("Gold", unit.transform);
        u.train = Txt("Trains", unit.transform);
        u.online = Go("Online", unit.transform);
        u.highlight = Go("Highlight", unit.transform, false);
        u.avatars = Row("Avatar", unit.transform, 4, (n, p) => Go(n, p)).ToList();
        Btn("Open", unit.transform, u.onClick);
        EngineHost.MakePrefab(unit);

        var loading = Go("LeaderboardLoading", Canvas, false);
        var board = Ui<LeaderBoardController>("Leaderboard", Canvas);
        board.gameObject.SetActive(false);
        board.loadingWindow = loading;
        board.playerProfilePrefab = unit;
        board.VipTopContent = Go("Content", board.transform).transform;
        for (int i = 0; i < 3; i++)
        {
            var s = Ui<TopStandUnit>("Stand" + i, board.transform);
            s.name = Txt("Name", s.transform);
            s.level = Txt("Level", s.transform);
            s.gold = Txt("Gold", s.transform);
            s.train = Txt("Trains", s.transform);
            s.online = Go("Online", s.transform);
            s.avatars = Row("Avatar", s.transform, 4, (n, p) => Go(n, p)).ToList();
            board.topStand.Add(s);
        }
        var p = board.profileUI = Ui<ProfileUI>("ProfileUI", board.transform);
        p.profileUI = Go("Window", p.transform, false);
        p.name = Txt("Name", p.profileUI.transform);
        p.level = Txt("Level", p.profileUI.transform);
        p.trips = Txt("Trips", p.profileUI.transform);
        p.moodPass = Txt("Mood", p.profileUI.transform);
        p.passengers = Txt("Passengers", p.profileUI.transform);
        p.tickets = Txt("Tickets", p.profileUI.transform);
        p.gold = Txt("Gold", p.profileUI.transform);
        p.avatars = Row("Avatar", p.profileUI.transform, 4, (n, t) => Go(n, t)).ToList();
        Btn("CloseLeaderboard", board.transform, board.CloseLeaderboard);
        Btn("LeaderboardButton", Canvas, () => loading.SetActive(true), board.InvokeOpenTop);

        var alarm = Ui<HelperAlarm>("HelperAlarm", Canvas);
        alarm.ts = Tween("Alarm", alarm.transform);
    }

    /// <summary>M9: trips, tickets and mood of the last seven days, one bar a day.</summary>
    static void Graphs()
    {
        SceneKit.Add<DataGraphManager>("DataGraphManager");
        var graphs = Ui<GraphsManager>("Graphs", Canvas);
        var window = Go("StatWindow", graphs.transform, false).transform;
        var repost = Ui<RepostManager>("Repost", Canvas);
        repost.RepostBtn = Go("RepostButton", repost.transform, false);
        var share = window.gameObject.AddComponent<ShareActivator>();
        share.Window = window.gameObject;
        share.MainStat = Go("MainStat", window, false);
        graphs.MaxGraph = Txt("Max", window);
        graphs.Dates = Row("Date", window, 7, Txt);
        graphs.MoodContainer = new[] { Go("MoodTitle", window) };
        graphs.TripsContainer = new[] { Go("TripsTitle", window) };
        graphs.TicketsContainer = new[] { Go("TicketsTitle", window) };
        graphs.Sliders = Enumerable.Range(0, 7).Select(day =>
        {
            var bar = Ui<ItemData>("Day" + day, window);
            bar.Day = day;
            bar.SliderData = bar.gameObject.AddComponent<Slider>();
            bar.HandleData = Txt("Value", bar.transform);
            bar.HandleColor = Img("Handle", bar.transform);
            bar.MoodColor = new Color32(80, 200, 120, 255);
            bar.TripsColor = new Color32(80, 160, 240, 255);
            bar.TicketColor = new Color32(230, 90, 70, 255);
            return bar.gameObject;
        }).ToArray();
        var cursor = Ui<CursorAnimate>("Tabs", window);
        cursor.tweenItem = Tween("Cursor", cursor.transform);
        cursor.Mood = Go("MoodTab", cursor.transform).transform;
        cursor.Trips = Go("TripsTab", cursor.transform).transform;
        cursor.Ticket = Go("TicketTab", cursor.transform).transform;
        cursor.tweenItem.to = cursor.Trips;
        cursor.Active = new Color32(255, 255, 255, 255);
        cursor.NonActive = new Color32(128, 128, 128, 255);
        cursor.TopColor = new Color32(255, 165, 0, 255);
        cursor.Labels = new[] { "MoodLabel", "TripsLabel", "TicketsLabel" }.Select(n => Txt(n, cursor.transform)).ToArray();
        cursor.Pages = new[] { "StatisticPage", "SchedulePage" }.Select(n => Txt(n, cursor.transform)).ToArray();
        for (int i = 0; i < 3; i++) { int tab = i; Btn(cursor.Labels[i].name + "Button", cursor.transform, () => cursor.ClickCursor(tab)); }
        Btn("ClearGraphs", window, graphs.ClearData);
        Btn("GraphsButton", Canvas, () => window.gameObject.SetActive(true));
    }

    /// <summary>
    /// M10: the seven daily missions (under their list spawner), the list window and the "mission
    /// done" window. A mission's text is its localization key, a format for its goal.
    /// </summary>
    static void Missions(Transform parent)
    {
        var row = Go("TaskItem", null);
        var item = row.AddComponent<itemInterfaceTask>();
        item.Description = Txt("Description", row.transform);
        item.Reward = Txt("Reward", row.transform);
        item.DoneMark = Go("Done", row.transform, false);
        EngineHost.MakePrefab(row);

        var window = Go("MissionsWindow", parent, false);
        var spawner = Ui<TaskScrollSpawner>("Missions", parent);
        spawner.TaskPrefab = row;
        spawner.Target = Go("List", window.transform);
        Task<HornTask>(spawner, 0, "Sound the horn {0} times", 3, 8, 40);
        Task<MicrophoneTask>(spawner, 1, "Announce {0} stations", 2, 5, 50);
        Task<MoreTripsTask>(spawner, 2, "Finish {0} trips", 2, 4, 60);
        Task<NoneTicketsTask>(spawner, 3, "Finish a trip without a fine", 1, 2, 80);
        Task<PassangersTask>(spawner, 4, "Carry {0} passengers", 20, 50, 60);
        Task<SelectLineTask>(spawner, 5, "Drive on line {0}", 1, 5, 30);
        Task<SelectTrainTask>(spawner, 6, "Drive train {0}", 1, 5, 30);
        Btn("MissionsButton", parent, () => window.SetActive(true));
        Btn("CloseMissions", window.transform, () => window.SetActive(false));

        var done = Ui<MissionsInteface>("MissionDone", parent);
        done.Window = Go("Window", done.transform, false);
        done.Description = Txt("Description", done.Window.transform);
        done.Silver = Txt("Silver", done.Window.transform);
    }

    static void Task<T>(TaskScrollSpawner spawner, int id, string text, int from, int to, int silver) where T : BaseTask
    {
        var t = Ui<T>(typeof(T).Name, spawner.transform);
        t.id = id;
        t.Description = text;
        t.from = from;
        t.to = to;
        t.Gold = silver;
    }

    /// <summary>M11: once a day, when online, the bonus window opens after the connection check.</summary>
    static void DailyBonus()
    {
        var bonus = Ui<DailyBonusManager>("DailyBonus", Canvas);
        bonus.BonusWindow = Go("BonusWindow", bonus.transform, false);
        var cursor = Go("Cursor", bonus.BonusWindow.transform).transform;
        var swipe = bonus.BonusWindow.AddComponent<SwipeDailyBonus>();
        swipe.TweenSwipe = Tween("Cards", bonus.BonusWindow.transform);
        swipe.Cursor = cursor;
        swipe.StandartSwipe = 100; swipe.StandartDuration = 2;
        swipe.FastSwipe = 250; swipe.FastDuration = 3;
        swipe.FastestSwipe = 400; swipe.FastestDuration = 4;
        var prize = bonus.BonusWindow.AddComponent<DailyPrize>();
        prize.Cursor = cursor;
        prize.TimeRooling = 3;
        var connect = Ui<ConnectManager>("Connect", Canvas);
        connect.db = bonus;
        connect.LoadScreen = Go("LoadScreen", connect.transform, false);
    }

    /// <summary>M12: the gold-for-a-video window (no ad is ready here) and the cooldown timer.</summary>
    static void Rewarded()
    {
        var reward = Ui<RewardedStat>("Rewarded", Canvas);
        reward.GoldProfit = 15;
        reward.LevelContainer = Go("LevelContainer", Canvas);
        reward.Canvas = Go("RewardCanvas", reward.transform, false);
        reward.WindowReward = Go("RewardWindow", reward.Canvas.transform, false);
        var w = reward.WindowReward.transform;
        reward.Description = Txt("Description", w);
        reward.DescBtn = Txt("DescButton", w);
        reward.BtnWatch = Btn("Watch", w, reward.GetReward).gameObject;
        reward.NoneAccess = Go("NoneAccess", w, false);
        reward.RewardNotLoad = Go("NotLoaded", reward.NoneAccess.transform);
        reward.NoInet = Go("NoInternet", reward.NoneAccess.transform);
        Btn("CloseReward", w, reward.Close);

        var timer = Ui<timerContent>("RewardTimer", Canvas);
        timer.ActiveButton = Btn("GoldForVideo", timer.transform, reward.OpenWindow).gameObject;
        timer.TimerObj = Go("Timer", timer.transform, false);
        timer.textTimer = Txt("Time", timer.TimerObj.transform);
    }

    /// <summary>M13: the running sale (it ends in a week) with its event window and limited train.</summary>
    static void Sales()
    {
        var end = DateTime.Today.AddDays(7);
        var sales = Ui<SalesManager>("Sales", Canvas);
        sales.year = end.Year; sales.month = end.Month; sales.day = end.Day;
        sales.CurEvent = Go("SaleEvent", sales.transform, false);
        var window = sales.CurEvent.AddComponent<SaleWindow>();
        window.Percent = 30;
        window.year = end.Year; window.month = end.Month; window.day = end.Day;
        window.SalePercent = Txt("Percent", window.transform);
        window.TimerText = Txt("Timer", window.transform);
        Btn("CloseSale", window.transform, () => sales.CurEvent.SetActive(false));

        var train = Ui<LimitedActivator>("LimitedTrain", Canvas);
        train.TimerItem = Txt("Timer", train.transform);
        train.Lock = Go("Lock", train.transform, false);
        train.NameTrain = Go("Name", train.transform);
        Go("SaleBadge", Canvas).AddComponent<SaleItem>();
    }

    /// <summary>M14: the level-up window that pays each gained level's prizes.</summary>
    static void LevelUp()
    {
        var model = ScriptableObject.CreateInstance<LvlUpModel>();
        model.baseGold = Prize<PrizeGold>();
        model.baseSilver = Prize<PrizeSilver>();
        for (int level = 0; level < 60; level++)
        {
            var prizes = new LvlUpModel.LvlPrizes();
            prizes.prizes.Add(new LvlUpModel.LvlPrizes.Prize { prize = model.baseSilver, count = 50 + 10 * level });
            if (level % 5 == 4) prizes.prizes.Add(new LvlUpModel.LvlPrizes.Prize { prize = model.baseGold, count = 10 });
            model.lvlPrizes.Add(prizes);
        }

        var controller = Ui<LvlUpController>("LevelUp", Canvas);
        controller.model = model;
        var view = controller.view = Ui<LvlUpView>("LevelUpWindow", Canvas);
        view.gameObject.SetActive(false);
        view.tens = Ui<ScrollRect>("Tens", view.transform);
        view.ones = Ui<ScrollRect>("Ones", view.transform);
        view.tensText = Txt("TensText", view.transform);
        view.onesText = Txt("OnesText", view.transform);
        view.rotator = Ui<TweenRotation>("Rotator", view.transform);
        view.prizeParent = Go("Prizes", view.transform).transform;
        view.tweenBackground = view.gameObject.AddComponent<TweenScale>();
        view.exitButton = Ui<Button>("Exit", view.transform);
        view.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    static T Prize<T>() where T : basePrize
    {
        var go = Go(typeof(T).Name, null);
        var prize = go.AddComponent<T>();
        prize.tweenScale = go.AddComponent<TweenScale>();
        var text = Txt("Count", go.transform);
        if (prize is PrizeGold gold) gold.prizeText = text;
        if (prize is PrizeSilver silver) silver.prizeText = text;
        EngineHost.MakePrefab(go);
        return prize;
    }
}
