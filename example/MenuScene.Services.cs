// The menu's services: profile and rank, leaderboard, weekly graphs and their repost screenshot,
// daily missions, daily bonus, rewarded video and its timer, sales, level up (JOBS.md M7-M14, R15).
// Objects, the Inspector values their classes read and buttons wired as in the scene; art is blank.
using System;
using System.Linq;
using UnityEngine;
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
        LevelUp(Canvas);
    }

    /// <summary>
    /// Creates the named object under parent and adds a T to it, returning that component; callers
    /// reach the object itself through its gameObject or transform.
    /// </summary>
    static T Ui<T>(string name, Transform parent) where T : Component => Ui(name, parent).AddComponent<T>();
    /// <summary>
    /// Builds count objects named name followed by their index, in index order, each made by make
    /// under the same parent; for example Row("Date", window, 7, Label) gives Date0 to Date6, and a
    /// count of zero gives an empty array.
    /// </summary>
    static T[] Row<T>(string name, Transform parent, int count, Func<string, Transform, T> make) =>
        Enumerable.Range(0, count).Select(i => make(name + i, parent)).ToArray();
    /// <summary>
    /// The plain form of Row, for rows that need no component and only hold a place.
    /// </summary>
    static GameObject[] Row(string name, Transform parent, int count) => Row(name, parent, count, (n, p) => Ui(n, p));

    /// <summary>A tween that moves an object between two points, placed disabled.</summary>
    static TweenTransform Slide(string name, Transform parent)
    {
        // The tween sits on the named object, and its two endpoints are separate sibling objects
        // under the same parent, named with a From and a To suffix, so moving either endpoint
        // changes the path.
        var t = Tween<TweenTransform>(Ui(name, parent));
        t.from = Ui(name + "From", parent).transform;
        t.to = Ui(name + "To", parent).transform;
        return t;
    }

    /// <summary>
    /// M7: the profile window over Core's statistics (level and counters), with the rank, the
    /// money and the name; MenuController.OpenInfo shows its name field and profile page.
    /// </summary>
    static void Profile()
    {
        // The info window is a child of the stat canvas, and the profile page and name field are
        // children of the info window, so the page can only show while both of its parents are
        // active.
        var stats = Ui("StatCanvas", Canvas, false).transform;
        var info = Ui("InfoWindow", stats, false).transform;
        var top = Ui("LevelTop", Canvas).transform;
        // Statistic's references to its canvas and windows are all set here, before its OpenInfo
        // and CloseInfo are wired to the profile and close buttons.
        Statistic.Canvas = stats.gameObject;
        Statistic.InfoWindow = info.gameObject;
        Statistic.LevelTop = top.gameObject;
        // These two are read from Menu at this point rather than built here, so they hold whatever
        // Menu has when Services runs.
        Statistic.InfoBtnTrain = Menu.InfoBtn;
        Statistic.SelectTrains = Menu.TrainsUI;
        // This label is parented to Statistic's own transform, not to any of the windows built
        // above.
        Statistic.MoodPass = Label("MoodPass", Statistic.transform);
        Btn("ProfileButton", top, Statistic.OpenInfo);
        Btn("CloseProfile", info, Statistic.CloseInfo);

        // The silver and gold labels are children of the money object, which itself sits in the
        // info window.
        var money = Ui<GetMoneyUI>("Money", info);
        money.Silver = Label("Silver", money.transform);
        money.Gold = Label("Gold", money.transform);

        var page = Ui("Profile", info, false).transform;
        // Menu.Info points at the page created here, and Menu.NameContainer further down points at
        // the name field, so Menu reaches both of these objects.
        Menu.Info = page.gameObject;
        var view = page.gameObject.AddComponent<PlayerProfileView>();
        view.nameInput = Ui<InputField>("NameInput", page);
        // Names get two labels, Name0 and Name1, while levels, the machinist images and the level
        // progress bar each get a row of one.
        view.names = Row("Name", page, 2, Label);
        view.trips = Label("ProfileTrips", page);
        view.passangers = Label("ProfilePassangers", page);
        view.tickets = Label("ProfileTickets", page);
        view.mood = Label("ProfileMood", page);
        view.levels = Row("Level", page, 1, Label);
        view.rank = Label("RankName", page);
        view.nextRankAvaibleAt = Label("NextRank", page);
        view.rankImg = Img("RankImg", page);
        view.machinistImgs = Row("Machinist", page, 1, Img);
        // Four blank sprites are made for the ranks and four for the machinists, so both lists
        // have four entries.
        view.rankSprites = Enumerable.Range(0, 4).Select(i => new Sprite()).ToList();
        view.machinistSprites = Enumerable.Range(0, 4).Select(i => new Sprite()).ToList();
        view.levelProgress = Row("LevelProgress", page, 1, Img);
        // The manager is given a new UserProfile and the view, which is fully filled in by this
        // point.
        var manager = page.gameObject.AddComponent<PlayerProfileManager>();
        manager.user = new UserProfile();
        manager.view = view;

        var name = Ui("NameField", info, false).AddComponent<InputName>();
        Menu.NameContainer = name.gameObject;
        name.inputParam = name.gameObject.AddComponent<InputField>();
        // One Text label serves both as the InputField's textComponent and as InputName's
        // inputName, so the text typed into the field and the label InputName reads are the same
        // object.
        name.inputName = name.inputParam.textComponent = Label("Text", name.transform);
        name.placeHolder = Label("Placeholder", name.transform);
    }

    /// <summary>M8: the board opens after a short load with the player among generated rivals.</summary>
    static void Leaderboard()
    {
        // The row has no parent and gets all of its children before it is handed to
        // EngineHost.MakePrefab; the board then uses it as playerProfilePrefab.
        var unit = Ui("TopProfileUnit", null);
        var u = unit.AddComponent<TopProfileUnit>();
        u.rank = Label("Rank", unit.transform);
        u.name = Label("Name", unit.transform);
        u.level = Label("Level", unit.transform);
        u.gold = Label("Gold", unit.transform);
        u.train = Label("Trains", unit.transform);
        // The online mark and the four avatars are plain objects, and the highlight is created
        // with false, unlike the rest of the row.
        u.online = Ui("Online", unit.transform);
        u.highlight = Ui("Highlight", unit.transform, false);
        u.avatars = Row("Avatar", unit.transform, 4).ToList();
        Btn("OpenProfile", unit.transform, u.onClick);
        EngineHost.MakePrefab(unit);

        var loading = Ui("LeaderboardLoading", Canvas, false);
        var board = Ui<LeaderBoardController>("Leaderboard", Canvas);
        board.gameObject.SetActive(false);
        board.loadingWindow = loading;
        board.playerProfilePrefab = unit;
        board.VipTopContent = Ui("Content", board.transform).transform;
        // Three podium stands, Stand0 to Stand2, are added to board.topStand in that order, so
        // topStand[0] is Stand0.
        for (int i = 0; i < 3; i++)
        {
            var s = Ui<TopStandUnit>("Stand" + i, board.transform);
            s.name = Label("Name", s.transform);
            s.level = Label("Level", s.transform);
            s.gold = Label("Gold", s.transform);
            s.train = Label("Trains", s.transform);
            s.online = Ui("Online", s.transform);
            s.avatars = Row("Avatar", s.transform, 4).ToList();
            board.topStand.Add(s);
        }
        // One chained assignment makes the component and stores it in board.profileUI, and all of
        // its labels go inside its Window child.
        var p = board.profileUI = Ui<ProfileUI>("ProfileUI", board.transform);
        p.profileUI = Ui("Window", p.transform, false);
        p.name = Label("Name", p.profileUI.transform);
        p.level = Label("Level", p.profileUI.transform);
        p.trips = Label("Trips", p.profileUI.transform);
        p.moodPass = Label("Mood", p.profileUI.transform);
        p.passengers = Label("Passengers", p.profileUI.transform);
        p.tickets = Label("Tickets", p.profileUI.transform);
        p.gold = Label("Gold", p.profileUI.transform);
        p.avatars = Row("Avatar", p.profileUI.transform, 4).ToList();
        Btn("CloseLeaderboard", board.transform, board.CloseLeaderboard);
        // The button's first listener turns the loading screen on, and board.InvokeOpenTop is
        // added to the same onClick after it.
        Btn("LeaderboardButton", Canvas, () => loading.SetActive(true)).onClick.AddListener(board.InvokeOpenTop);

        var alarm = Ui<HelperAlarm>("HelperAlarm", Canvas);
        // The alarm's tween and both of its endpoints are placed under the alarm object.
        alarm.ts = Slide("Alarm", alarm.transform);
    }

    /// <summary>M9: trips, tickets and mood of the last seven days, one bar a day.</summary>
    static void Graphs()
    {
        SceneKit.Add<DataGraphManager>("DataGraphManager");
        var graphs = Ui<GraphsManager>("Graphs", Canvas);
        var window = Ui("StatWindow", graphs.transform, false).transform;
        var repost = Ui<RepostManager>("Repost", Canvas);
        // The repost button calls SetData and is switched off as soon as it is made.
        repost.RepostBtn = Btn("RepostButton", repost.transform, repost.SetData).gameObject;
        repost.RepostBtn.SetActive(false);
        var share = window.gameObject.AddComponent<ShareActivator>();
        share.Window = window.gameObject;
        share.MainStat = Ui("MainStat", window, false);
        graphs.MaxGraph = Label("Max", window);
        // Date0 to Date6 match Day0 to Day6 below by index, one date for each bar.
        graphs.Dates = Row("Date", window, 7, Label);
        graphs.MoodContainer = new[] { Ui("MoodTitle", window) };
        graphs.TripsContainer = new[] { Ui("TripsTitle", window) };
        graphs.TicketsContainer = new[] { Ui("TicketsTitle", window) };
        // Each of the seven bars carries its day index from 0 to 6, a Slider on its own object, a
        // value label and a handle image. All seven bars share the same three colours for mood,
        // trips and tickets.
        graphs.Sliders = Enumerable.Range(0, 7).Select(day =>
        {
            var bar = Ui<ItemData>("Day" + day, window);
            bar.Day = day;
            bar.SliderData = bar.gameObject.AddComponent<Slider>();
            bar.HandleData = Label("Value", bar.transform);
            bar.HandleColor = Img("Handle", bar.transform);
            bar.MoodColor = new Color32(80, 200, 120, 255);
            bar.TripsColor = new Color32(80, 160, 240, 255);
            bar.TicketColor = new Color32(230, 90, 70, 255);
            return bar.gameObject;
        }).ToArray();
        // The copy of the week that the repost screenshot shows, with the player's rank picture.
        var layout = Ui("RepostLayout", repost.transform).transform;
        // Sliders holds GameObjects, so the ItemData of each day is fetched back with
        // GetComponent. Entry i of every Input array lines up with entry i of the matching Repost
        // array, and each array has seven entries.
        var days = graphs.Sliders.Select(bar => bar.GetComponent<ItemData>()).ToArray();
        repost.InputDates = graphs.Dates;
        repost.RepostDates = Row("RepostDate", layout, 7, Label);
        repost.InputTrips = days.Select(day => day.SliderData).ToArray();
        // Ui<Slider> serves as Row's maker here, so each RepostDay object holds a Slider in the
        // same way as the bars it copies.
        repost.RepostTrips = Row("RepostDay", layout, 7, Ui<Slider>);
        repost.InputMax = graphs.MaxGraph;
        repost.RepostMax = Label("RepostMax", layout);
        repost.InputHandleData = days.Select(day => day.HandleData).ToArray();
        repost.RepostHandleData = Row("RepostValue", layout, 7, Label);
        // The repost layout holds four plain Pers objects.
        repost.Pers_Images = Row("RepostPers", layout, 4);
        repost.TotalTrips = Label("TotalTrips", layout);
        var cursor = Ui<CursorAnimate>("Tabs", window);
        cursor.tweenItem = Slide("Cursor", cursor.transform);
        cursor.Mood = Ui("MoodTab", cursor.transform).transform;
        cursor.Trips = Ui("TripsTab", cursor.transform).transform;
        cursor.Ticket = Ui("TicketTab", cursor.transform).transform;
        // This replaces the CursorTo endpoint that Slide created, so the cursor's target starts at
        // the trips tab.
        cursor.tweenItem.to = cursor.Trips;
        cursor.Active = new Color32(255, 255, 255, 255);
        cursor.NonActive = new Color32(128, 128, 128, 255);
        cursor.TopColor = new Color32(255, 165, 0, 255);
        // The labels are ordered mood, trips and tickets, so ClickCursor(0), (1) and (2) select
        // them in that order.
        cursor.Labels = new[] { "MoodLabel", "TripsLabel", "TicketsLabel" }.Select(n => Label(n, cursor.transform)).ToArray();
        cursor.Pages = new[] { "StatisticPage", "SchedulePage" }.Select(n => Label(n, cursor.transform)).ToArray();
        // Copying i into tab gives each lambda its own value of 0, 1 or 2; a C# for loop shares
        // its variable, so capturing i directly would pass 3 to every button. Each button is named
        // after its label with a Button suffix.
        for (int i = 0; i < 3; i++) { int tab = i; Btn(cursor.Labels[i].name + "Button", cursor.transform, () => cursor.ClickCursor(tab)); }
        Btn("ClearGraphs", window, graphs.ClearData);
        // The open and close buttons only switch the stat window on and off, and ClearGraphs calls
        // graphs.ClearData.
        Btn("GraphsButton", Canvas, () => window.gameObject.SetActive(true));
        Btn("CloseGraphs", window, () => window.gameObject.SetActive(false));
    }

    /// <summary>
    /// M10: the seven daily missions (under their list spawner), the list window and the "mission
    /// done" window. A mission's text is its localization key, a format for its goal. A scene
    /// where the missions' events are raised (a ride) needs them too.
    /// </summary>
    public static void Missions(Transform parent)
    {
        // The task row is built without a parent and becomes the prefab that the spawner places
        // into the List object inside the missions window.
        var row = Ui("TaskItem", null);
        var item = row.AddComponent<itemInterfaceTask>();
        item.Description = Label("Description", row.transform);
        item.Reward = Label("Reward", row.transform);
        item.DoneMark = Ui("Done", row.transform, false);
        EngineHost.MakePrefab(row);

        var window = Ui("MissionsWindow", parent, false);
        var spawner = Ui<TaskScrollSpawner>("Missions", parent);
        spawner.TaskPrefab = row;
        spawner.Target = Ui("List", window.transform);
        // Ids 0 to 6 follow the order of these calls. The two numbers after each text are the
        // task's from and to values, and the last number is the silver reward; for example, the
        // horn mission has a from of 3, a to of 8 and a reward of 40.
        Mission<HornTask>(spawner, 0, "Sound the horn {0} times", 3, 8, 40);
        Mission<MicrophoneTask>(spawner, 1, "Announce {0} stations", 2, 5, 50);
        Mission<MoreTripsTask>(spawner, 2, "Finish {0} trips", 2, 4, 60);
        Mission<NoneTicketsTask>(spawner, 3, "Finish a trip without a fine", 1, 2, 80);
        Mission<PassangersTask>(spawner, 4, "Carry {0} passengers", 20, 50, 60);
        Mission<SelectLineTask>(spawner, 5, "Drive on line {0}", 1, 5, 30);
        Mission<SelectTrainTask>(spawner, 6, "Drive train {0}", 1, 5, 30);
        Btn("MissionsButton", parent, () => window.SetActive(true));
        Btn("CloseMissions", window.transform, () => window.SetActive(false));

        // The mission-done component sits directly under parent, but its labels go inside its own
        // Window child.
        var done = Ui<MissionsInteface>("MissionDone", parent);
        done.Window = Ui("Window", done.transform, false);
        done.Description = Label("Description", done.Window.transform);
        done.Silver = Label("Silver", done.Window.transform);
    }

    static void Mission<T>(TaskScrollSpawner spawner, int id, string text, int from, int to, int silver) where T : BaseTask
    {
        // Each task is a child of the spawner and is named after its type, such as HornTask. The
        // silver argument is stored in the field named Gold.
        var t = Ui<T>(typeof(T).Name, spawner.transform);
        t.id = id;
        t.Description = text;
        t.from = from;
        t.to = to;
        t.Gold = silver;
    }

    /// <summary>M11: once a day, when online, the bonus window opens after the connection check; a swipe pays by its speed.</summary>
    static void DailyBonus()
    {
        var bonus = Ui<DailyBonusManager>("DailyBonus", Canvas);
        bonus.BonusWindow = Ui("BonusWindow", bonus.transform, false);
        Label("Title", bonus.BonusWindow.transform).text = "Daily bonus";
        var cursor = Ui("Cursor", bonus.BonusWindow.transform).transform;
        var swipe = bonus.BonusWindow.AddComponent<SwipeDailyBonus>();
        swipe.TweenSwipe = Slide("Cards", bonus.BonusWindow.transform);
        swipe.Cursor = cursor;
        // The three swipe speeds rise together with their durations: 100 with 2, 250 with 3 and
        // 400 with 4.
        swipe.StandartSwipe = 100; swipe.StandartDuration = 2;
        swipe.FastSwipe = 250; swipe.FastDuration = 3;
        swipe.FastestSwipe = 400; swipe.FastestDuration = 4;
        // Each speed pays a step of the prize ladder in SwipeDailyBonus.Update (10 gold and 150 silver
        // a step) through the shop's daily-bonus payment, and the window closes.
        var paid = new[] { swipe.onFinishedStandart, swipe.onFinishedFast, swipe.onFinishedFastest };
        for (int i = 0; i < 3; i++)
        {
            // step is a copy taken on each pass, so the three lists pay 1, 2 and 3 steps: the
            // standard swipe pays 10 gold and 150 silver, the fast one 20 and 300, and the fastest
            // 30 and 450. In each list the payment is added before the delegate that closes the
            // window.
            int step = i + 1;
            paid[i].Add(new EventDelegate(() => ShopSubway.Instance.SetDailyBonus(10 * step, 150 * step)));
            paid[i].Add(new EventDelegate(() => bonus.BonusWindow.SetActive(false)));
        }
        // DailyPrize uses the same cursor transform as the swipe, with TimeRooling set to 3.
        var prize = bonus.BonusWindow.AddComponent<DailyPrize>();
        prize.Cursor = cursor;
        prize.TimeRooling = 3;
        var connect = Ui<ConnectManager>("Connect", Canvas);
        // The connection manager is given the bonus manager as db, and its load screen is created
        // inside it.
        connect.db = bonus;
        connect.LoadScreen = Ui("LoadScreen", connect.transform, false);
    }

    /// <summary>M12: the gold-for-a-video window (no ad is ready here) and the cooldown timer.</summary>
    static void Rewarded()
    {
        var reward = Ui<RewardedStat>("Rewarded", Canvas);
        // A watched video pays 15 gold through GoldProfit.
        reward.GoldProfit = 15;
        reward.LevelContainer = Ui("LevelContainer", Canvas);
        reward.Canvas = Ui("RewardCanvas", reward.transform, false);
        reward.WindowReward = Ui("RewardWindow", reward.Canvas.transform, false);
        var w = reward.WindowReward.transform;
        reward.Description = Label("Description", w);
        reward.DescBtn = Label("DescButton", w);
        // The watch button calls GetReward. NoneAccess, which is created with false, holds the two
        // fixed messages for when no video is loaded and when there is no internet.
        reward.BtnWatch = Btn("Watch", w, reward.GetReward).gameObject;
        reward.NoneAccess = Ui("NoneAccess", w, false);
        reward.RewardNotLoad = Ui("NotLoaded", reward.NoneAccess.transform);
        Label("Text", reward.RewardNotLoad.transform).text = "No video yet";
        reward.NoInet = Ui("NoInternet", reward.NoneAccess.transform);
        Label("Text", reward.NoInet.transform).text = "No internet";
        Btn("CloseReward", w, reward.Close);

        var timer = Ui<timerContent>("RewardTimer", Canvas);
        // The timer's active button opens the reward window. The cooldown object and its time text
        // sit beside that button under the timer.
        timer.ActiveButton = Btn("GoldForVideo", timer.transform, reward.OpenWindow).gameObject;
        timer.TimerObj = Ui("Cooldown", timer.transform, false);
        timer.textTimer = Label("CooldownTime", timer.TimerObj.transform);
    }

    /// <summary>M13: the running sale (it ends in a week) with its event window and limited train.</summary>
    static void Sales()
    {
        // The end date is worked out once and copied as year, month and day into both the sales
        // manager and the sale window, so the two end on the same day. AddDays carries the date
        // over the end of a month or year, so the three fields always form a valid date.
        var end = DateTime.Today.AddDays(7);
        var sales = Ui<SalesManager>("Sales", Canvas);
        sales.year = end.Year; sales.month = end.Month; sales.day = end.Day;
        sales.CurEvent = Ui("SaleEvent", sales.transform, false);
        var window = sales.CurEvent.AddComponent<SaleWindow>();
        // The sale window shows 30 as its percent. Its close button hides the event object that
        // the window component sits on.
        window.Percent = 30;
        window.year = end.Year; window.month = end.Month; window.day = end.Day;
        window.SalePercent = Label("Percent", window.transform);
        window.TimerText = Label("Timer", window.transform);
        Btn("CloseSale", window.transform, () => sales.CurEvent.SetActive(false));

        // The limited train has a timer label, a lock object created with false and a name object.
        var train = Ui<LimitedActivator>("LimitedTrain", Canvas);
        train.TimerItem = Label("Timer", train.transform);
        train.Lock = Ui("Lock", train.transform, false);
        train.NameTrain = Ui("Name", train.transform);
        // The sale badge is given a SaleItem with none of its fields set.
        Ui("SaleBadge", Canvas).AddComponent<SaleItem>();
    }

    /// <summary>
    /// M14: the level-up window that pays each gained level's prizes when the end of a ride raises
    /// "LevelUp" (or calls LvlUp).
    /// </summary>
    public static void LevelUp(Transform parent)
    {
        // The model is created at runtime, and its base gold and silver prizes are the prefabs
        // that Prize builds.
        var model = ScriptableObject.CreateInstance<LvlUpModel>();
        model.baseGold = Prize<PrizeGold>();
        model.baseSilver = Prize<PrizeSilver>();
        // Sixty entries are built for level indexes 0 to 59. Silver is 50 + 10 × level, so index 0
        // pays 50 and index 59 pays 640. Gold of 10 is added after the silver where level % 5 is
        // 4, which is at indexes 4, 9 and so on up to 59, twelve entries in all.
        for (int level = 0; level < 60; level++)
        {
            var prizes = new LvlUpModel.LvlPrizes();
            prizes.prizes.Add(new LvlUpModel.LvlPrizes.Prize { prize = model.baseSilver, count = 50 + 10 * level });
            if (level % 5 == 4) prizes.prizes.Add(new LvlUpModel.LvlPrizes.Prize { prize = model.baseGold, count = 10 });
            model.lvlPrizes.Add(prizes);
        }
        // MapPrizes is called only after all sixty entries are in lvlPrizes.
        MapPrizes(model);

        var controller = Ui<LvlUpController>("LevelUp", parent);
        controller.model = model;
        // The view is a separate object under parent, assigned to controller.view in the same
        // statement and switched off right after it is made.
        var view = controller.view = Ui<LvlUpView>("LevelUpWindow", parent);
        view.gameObject.SetActive(false);
        // Tens and ones each get their own scroll rect and text label.
        view.tens = Ui<ScrollRect>("Tens", view.transform);
        view.ones = Ui<ScrollRect>("Ones", view.transform);
        view.tensText = Label("TensText", view.transform);
        view.onesText = Label("OnesText", view.transform);
        view.rotator = Tween<TweenRotation>(Ui("Rotator", view.transform));
        view.prizeParent = Ui("Prizes", view.transform).transform;
        // The background scale tween is placed on the window's own object rather than on a child.
        view.tweenBackground = Tween<TweenScale>(view.gameObject);
        view.exitButton = Ui<Button>("Exit", view.transform);
        // A straight-line curve from (0, 0) to (1, 1).
        view.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    static T Prize<T>() where T : basePrize
    {
        // Each prize is a parentless object named after its type, with a scale tween and a Count
        // label. It is passed to EngineHost.MakePrefab once these are added, and the component is
        // returned.
        var go = Ui(typeof(T).Name, null);
        var prize = go.AddComponent<T>();
        prize.tweenScale = Tween<TweenScale>(go);
        var text = Label("Count", go.transform);
        // Only PrizeGold and PrizeSilver get the Count label as prizeText; any other basePrize
        // keeps the label as a child, but no field is set to it.
        if (prize is PrizeGold gold) gold.prizeText = text;
        if (prize is PrizeSilver silver) silver.prizeText = text;
        EngineHost.MakePrefab(go);
        return prize;
    }
}
