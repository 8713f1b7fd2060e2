// The menu's smaller parts, placed on the objects of the screens they belong to (issue 16): the
// start-up settings, the main screen's exit, social, more-games and offer buttons, the menu's fixed
// texts, the loading screen's background, facts, dots and spinners, the settings' blur
// and unit icons, the store's Restore, the train list's swipes, scroll and stat bars,
// the train-change menu's biographies and scroll, the cut-scene and front cameras, the profile's
// saved totals and the name's OK button. Only the Inspector values the classes read; art is blank.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static partial class MenuScene
{
    static partial void Parts()
    {
        StartUpParts();
        MainScreenParts();
        LoadingParts();
        SettingsParts();
        TrainListParts();
        TrainChangeParts();
        StoreParts();
        ProfileParts();
        MenuTexts();
    }

    /// <summary>A component of the scene, on an active object or not.</summary>
    static T Held<T>() where T : Component => EngineHost.FindAll<T>().First();
    static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();

    /// <summary>The frame cap, the background run switched off, the Steam objects shown after 5 s.</summary>
    static void StartUpParts()
    {
        var startUp = Obj("StartUp");
        startUp.AddComponent<FpsLocker>();
        startUp.AddComponent<RunInBackGroundCostil>();
        startUp.AddComponent<RunInBackgroundFocus>();
        startUp.AddComponent<WaitInitSteam>().go = new[] { Ui("SteamAchievements", MainWindow.transform, false) };
        Img("FadeIn", Canvas).gameObject.AddComponent<TweenCanvas>().start = Color.black;
    }

    /// <summary>The main screen: exit, Facebook, more games (in NMenu's Normal state only), the offer
    /// icon, the play button's hover and label, the logo by language, the offline ad cross's notice,
    /// the depot train's paint, the banner layout, the coin counters' colours.</summary>
    static void MainScreenParts()
    {
        var main = MainWindow.transform;
        var exit = Btn("ExitBtn", main);
        exit.onClick.AddListener(exit.gameObject.AddComponent<ExitGame>().Exit);
        var social = Btn("FacebookBtn", main);
        social.onClick.AddListener(social.gameObject.AddComponent<SocialClubs>().FaceBookOpen);
        var moreGames = Btn("MGButton", main);
        moreGames.onClick.AddListener(moreGames.gameObject.AddComponent<SoundItem>().Play);
        moreGames.GetComponent<SoundItem>().idSound = "click";
        MainWindow.AddComponent<MGC>().MGButton = moreGames.gameObject;
        var offer = Btn("Offer", main, Held<ShopSubway>().OpenShop).gameObject.AddComponent<RandomImage>();
        offer.CaseRandom = Img("Case", offer.transform).gameObject;
        offer.TraiIcn = Img("InAppTrain", offer.transform).gameObject;
        offer.SpecialIcn = Ui("Special", offer.transform, false);
        offer.CaseSprite = Sprites(3);
        offer.Trains = Sprites(7);
        var play = main.Find("PlayBtn");
        var hover = play.gameObject.AddComponent<CursorAnim>();
        hover.Sprite = Img("Hover", play);
        hover.TextButton = Label("Text", play);
        hover.TextButton.text = "[start]";
        hover.TextButton.gameObject.AddComponent<LocalizeUIText>();
        var logo = main.Find("Logo").gameObject;
        logo.AddComponent<Image>();
        var byLanguage = logo.AddComponent<LocalizeImage>();
        byLanguage.TargetLanguage = SystemLanguage.Russian;
        byLanguage.TargetSprite = new Sprite();
        byLanguage.EnglishSprite = new Sprite();
        MainWindow.AddComponent<CrossNoConnect>().logoInternet = Slide("NoInternetLogo", main);
        // The depot's train behind the menu wears one of its saved paints, picked at random.
        var paint = FirstLaunch.TrainStandart.AddComponent<TrainColor>();
        paint.trainName = "81-722";
        paint.masks = new[] { new TrainColor.MaskLine() };
        paint.defaultMaterial = new TrainColor.TrainMaterial { baseColor = Color.white, lineColor = Color.blue };
        SetField(paint, "ExteriorMaterial", new Material((Shader)null));
        FirstLaunch.TrainStandart.AddComponent<RandomizeTrains>().Train = paint;
        var banner = Ui("UIBannerSettings", Canvas).AddComponent<UIBannerSettings>();
        banner.bannerRect = Ui("BannerLayout", banner.transform).GetComponent<RectTransform>();
        banner.bannerNextMap = Ui("BannerNextMap", banner.transform).GetComponent<RectTransform>();
        banner.bannerNextLvl = Ui("BannerNextLevel", banner.transform).GetComponent<RectTransform>();
        banner.itemCanvas = new[] { TrainsPanel.GetComponent<RectTransform>(), Menu.CanvasSelectMaps.GetComponent<RectTransform>() };
        banner.btnsNextMap = new[] { Menu.NextBtnMap.GetComponent<RectTransform>() };
        banner.btnsNextLevel = new[] { Menu.NextButton.GetComponent<RectTransform>() };
        var counters = Held<ShopSubway>();
        foreach (var counter in counters.SilverUI.Concat(counters.GoldUI)) counter.gameObject.AddComponent<UICanvasColorer>();
    }

    /// <summary>The loading screen: a random background (now and then the special one), a fact, the
    /// dots after "Loading", two spinners, an endless bar, the girl's frames, the blinking "tap".</summary>
    static void LoadingParts()
    {
        var l = Loading.transform;
        var back = Loading.AddComponent<LoadImage>();
        back.Backs = Sprites(3);
        back.CurBack = Img("Background", l);
        back.CurBack.gameObject.AddComponent<AspectRatioFitter>();
        back.CurBack.gameObject.AddComponent<AspectRatioHelper>();
        back.UsualBack = Ui("UsualBack", l);
        back.SpecialBack = Ui("SpecialBack", l, false);
        back.ShowSpecial = true;
        var facts = Loading.AddComponent<SubwayFactsUI>();
        facts.Main = Label("DidYouKnow", l);
        facts.Fact = Label("Fact", l);
        facts.durationLerp = 2;
        Loading.AddComponent<LoaderNoInternet>().logoInternet = Slide("NoInternetLogo", l);
        var label = Label("LoadingLabel", l);
        label.text = "Loading";
        label.gameObject.AddComponent<NULoadingLabel>();
        Img("Spinner", l).gameObject.AddComponent<NURotator>().SpeedVector = new Vector3(0, 0, -180);
        var indicator = Ui("LoadingIndicator", l, false);
        indicator.AddComponent<LoadingIndicator>().speed = 90;
        NMenu.LoadingIndicator = indicator;
        var endless = Img("EndlessBar", l);
        endless.gameObject.AddComponent<InfiniteBar>().speed = 0.5f;
        endless.GetComponent<InfiniteBar>().Anim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        var girl = Loading.GetComponent<LoadProgressBar>().Girl;
        var frames = girl.gameObject.AddComponent<CanvasSpriteAnim>();
        frames.Item = girl;
        frames.Frames = Sprites(3);
        frames.TimeBetween = 0.2f;
        frames.AfterCircleTime = 1;
        var tap = Loading.GetComponent<LoadProgressBar>().TapContinue;
        var blink = tap.AddComponent<RateChanger>();
        blink.Obj = Label("Text", tap.transform).gameObject;
        blink.timeRate = 0.5f;
    }

    /// <summary>The settings: blur while open, the unit icons by KphActive/MphActive, the title. (The
    /// older NGUI panel SettingsSelect is not placed: the resolution dropdown and the quality do its
    /// work here. The one-slider volume bars, which set the sound to the music's volume, are the
    /// older menus': the sound and music sliders are here.)</summary>
    static void SettingsParts()
    {
        var t = SettingsWindow.transform;
        var blur = SettingsWindow.AddComponent<BlurChange>();
        blur.Profile = ScriptableObject.CreateInstance<PostProcessingProfile>();
        var shown = SettingsWindow.AddComponent<EventOnEnable>();
        shown.EventActivate = new UnityEngine.Events.UnityEvent();
        shown.EventActivate.AddListener(blur.OnBlur);
        shown.EventDeactivate = new UnityEngine.Events.UnityEvent();
        shown.EventDeactivate.AddListener(blur.OffBlur);

        var units = Obj("WindowsController").AddComponent<WindowsController>();
        var kph = Label("KphIcon", t);
        kph.text = "km/h";
        var mph = Label("MphIcon", t);
        mph.text = "mph";
        units.WindowsItems.Add(new WindowItem { idWindow = "KphActive", activateEl = new[] { kph.gameObject }, deactivateEl = new[] { mph.gameObject } });
        units.WindowsItems.Add(new WindowItem { idWindow = "MphActive", activateEl = new[] { mph.gameObject }, deactivateEl = new[] { kph.gameObject } });

        var title = Label("Title", t);
        title.text = "[Settings]";
        title.gameObject.AddComponent<LocalizeUIText>();
    }

    /// <summary>The train list: swipes left and right on the screen (trains or maps), up and down on
    /// the list; the list scrolls to the chosen train, which the train-change menu shows; the stat
    /// bars follow the chosen train's params; the models' lenses and rims; the info button plays the
    /// cut-scene cameras; the view button shows the front camera, where the mouse looks round.</summary>
    static void TrainListParts()
    {
        Ui("SwipeZone", Canvas).AddComponent<SwipeMenu>();
        var spawner = Held<TrainUISpawner>();
        var list = spawner.gameObject;
        var swipe = list.AddComponent<SwipeUI>();
        swipe.vertical = true;
        swipe.LenghtSwipe = 80;
        swipe.onFinishedUp.Add(new EventDelegate(spawner, "NextTrain"));
        swipe.onFinishedDown.Add(new EventDelegate(spawner, "PrevTrain"));
        // The train on show follows the list, as the list follows it (the same trains in the same
        // order; the store's train, last in the list, has no model in the train-change menu).
        var change = Held<TrainChangeMenuManager>();
        spawner.eventSelect.AddListener(i =>
        {
            if (change.CurentTrain() != null && i < change.trains.Count && change.CurentTrain() != change.trains[i]) change.ChangeTrain(change.trains[i]);
        });
        var scroll = list.AddComponent<ScrollAutoTrain>();
        scroll.ScrollTrain = list.AddComponent<ScrollRect>();
        scroll.list = list.GetComponent<RectTransform>();

        // The stat bars: each entry of the list holds its train's params; the one chosen fills them.
        (float speed, float power, float weight, float people)[] stats =
            { (90, 6, 33, 330), (90, 7, 32, 330), (80, 6, 30, 300), (80, 6, 31, 300), (90, 7, 34, 330), (100, 8, 35, 360), (100, 9, 38, 390) };
        for (int i = 0; i < spawner.TrainPrefabs.Length; i++)
        {
            var train = spawner.TrainPrefabs[i].AddComponent<ParamsTrain>();
            train.NameTrain = i < ShopTrains.Length ? ShopTrains[i].name : InAppTrain;
            (train.MaxSpeed, train.MaxOutPut, train.Weight, train.PeopleCapacity) = stats[i];
            spawner.TrainPrefabs[i].transform.Find("Icon").gameObject.AddComponent<MissingImageColor>();
        }
        var bars = Ui("TrainStatistic", TrainsManager.transform).AddComponent<TrainStatistic>();
        bars.trainStat = new[] { "PowerStat", "SpeedStat", "WeightStat", "CapacityStat" }.Select(n => Img(n, bars.transform)).ToArray();
        bars.blue = Color.blue;
        bars.red = Color.red;
        spawner.eventSelect.AddListener(i =>
        {
            var p = Object.FindObjectsOfType<ParamsTrain>().First(e => e.Index == i);
            bars.SetTrain(p.NameTrain, p.MaxSpeed, p.MaxOutPut, p.Weight, p.PeopleCapacity);
        });

        foreach (var model in Held<TrainModelSpawner>().PrefabTrains)
        {
            var lenses = model.GetComponent<MenuTrain>().Lenses;
            var lens = lenses.AddComponent<TweenLens>();
            lens.lens = lenses.AddComponent<LensFlare>();
            var brighten = lenses.AddComponent<TweenAlpha>();
            brighten.from = 0;
            lens.TweenItem = brighten;
            var body = model.AddComponent<RimPingPong>().rend = Obj("Body", model.transform).AddComponent<Renderer>();
            body.sharedMaterial = new Material((Shader)null);
        }

        var cut = Obj("CutScene", Held<CutScenesMenu>().transform).AddComponent<CutSceneItem>();
        cut.listCameras = Enumerable.Range(0, 3).Select(i => Obj("CutCamera" + i, cut.transform).AddComponent<Camera>()).ToArray();
        Held<CutScenesMenu>().CutScenes = new[] { cut };
        SceneKit.Button(Menu.InfoBtn, Menu.OpenInfoScroll);

        var front = Held<FrontCamera>();
        front.FrontCam.AddComponent<MenuFpsController>();
        Btn("ViewBtn", TrainsPanel.transform, front.SetFrontCam);
        Ui("Fade", TrainsPanel.transform).AddComponent<Image>().gameObject.AddComponent<ScreenStart>().duration = 1;
    }

    /// <summary>The train-change menu: each model's biography (its button opens the biography
    /// window), the icons' scroll to the clicked one, the DLC icon prefab.</summary>
    static void TrainChangeParts()
    {
        var manager = Held<TrainChangeMenuManager>();
        var bio = manager.GetComponent<BiographyManager>();
        var b = Menu.BioContainer.transform;
        bio.Biography = Label("Biography", b);
        bio.NameTrain = Label("BioName", b);
        bio.manufactureYear = Label("Year", b);
        bio.Power = Label("BioPower", b);
        bio.Lenght = Label("Length", b);
        bio.Weight = Label("BioWeight", b);
        bio.Capacity = Label("BioCapacity", b);
        bio.Photos = new[] { Img("Photo0", b).gameObject, Img("Photo1", b).gameObject };
        bio.Flags = new[] { Img("Flag", b).gameObject };
        SceneKit.Button(bio.BioBtn, () => Menu.BioContainer.SetActive(true));
        Menu.TrainPanel = TrainsManager.gameObject;
        foreach (var train in manager.trains)
        {
            var item = train.trainModelPrefab.AddComponent<BioItem>();
            SetField(item, "_KeyBio", "bio_" + train.name);
            item.Photos = Sprites(1);
            item.Flags = Sprites(1);
            item.manufactureYear = item.Weight = item.Capacity = item.Power = item.Lenght = "";
        }
        manager.iconParentObj.gameObject.AddComponent<TrainScrollRectHelper>().scroll = manager.iconParentObj.gameObject.AddComponent<ScrollRect>();

        // The DLC trains' icon: the manager's DLC branch is empty, so nothing spawns it.
        var dlc = Ui("TrainIconDLC", null).AddComponent<ItemTrainIconDLC>(); // no Button: Spawn adds the one it clicks
        dlc.icnTrain = Img("Icon", dlc.transform);
        dlc.nameTrain = Label("Name", dlc.transform);
        dlc.curentClickImg = Ui("Clicked", dlc.transform, false);
        typeof(ItemTrainIcon).GetField("selectedImg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dlc, Ui("Selected", dlc.transform, false));
        manager.prefabDLCButton = EngineHost.MakePrefab(dlc.gameObject);
    }

    /// <summary>The store: Restore shown except on Android, the till's sound and a pop when it opens;
    /// the no-ads offline notice that goes by itself; the missions list's fade and scroll; the
    /// leaderboard's loading pulse.</summary>
    static void StoreParts()
    {
        var shop = Held<ShopSubway>();
        shop.ShopWindow.AddComponent<RestoreActivate>().Restore = shop.RestoreBtn;
        shop.ShopWindow.AddComponent<SoundOnEnable>().NameSound = "cashier";
        var pop = shop.ShopWindow.AddComponent<UTweenScale>();
        pop.From = new Vector2(0.8f, 0.8f);
        pop.To = Vector2.one;
        pop.Duration = 0.3f;
        Held<HPRemove>().NoInet.AddComponent<Deactivator>().TimeDisable = 3;
        var missions = Canvas.Find("MissionsWindow").gameObject;
        missions.AddComponent<UTweenAlpha>().To = 1;
        var list = missions.AddComponent<ScrollRect>();
        list.viewport = missions.transform.Find("List").GetComponent<RectTransform>();
        missions.AddComponent<ScrollViewHelper>().scrollRect = list;
        var loading = Canvas.Find("LeaderboardLoading").gameObject.AddComponent<UTweenColor>();
        loading.To = Color.gray;
        loading.PlayStyle = UTween.Style.PingPong;
    }

    /// <summary>The profile: the saved totals, the window sliding in; the name field's OK button,
    /// enabled past six letters, saves the name.</summary>
    static void ProfileParts()
    {
        var info = Statistic.InfoWindow.transform;
        var totals = info.gameObject.AddComponent<PlayerStatsPrefs>();
        totals.trips = Label("SavedTrips", info);
        totals.passangers = Label("SavedPassangers", info);
        totals.fines = Label("SavedFines", info);
        var slide = info.gameObject.AddComponent<UTweenPosition>();
        slide.From = new Vector3(-400, 0, 0);
        slide.Duration = 0.3f;

        var name = info.Find("NameField").GetComponent<InputName>();
        var welcome = name.gameObject.AddComponent<WelcomeManager>();
        welcome.InputName = name.inputParam;
        var ok = Btn("OkName", name.transform, name.SetInfo);
        welcome.ButtonOkName = ok.image;
        welcome.SpritesBtnOk = Sprites(2);
        ok.interactable = false;
        name.inputParam.onEndEdit.AddListener(text => welcome.OnChangeTextReason());
    }

    /// <summary>The menu's fixed texts, localized once at the start, and the map's stations caption.</summary>
    static void MenuTexts()
    {
        var texts = Obj("LocalizatorMenu").AddComponent<LocalizatorMenu>();
        var view = Held<TrainChangeMenuView>();
        var window = TrainsManager;
        var info = Statistic.InfoWindow.transform;
        texts.Choose = Label("Text", view.selectButton.transform);
        texts.Choose2 = Label("Text", Menu.NextButton.transform);
        texts.Buy = Label("Text", window.BuyLevelTrain.transform);
        texts.View = Label("Text", TrainsPanel.transform.Find("ViewBtn"));
        texts.StartBtn = Label("Text", Menu.SelectWindow.transform.Find("ModeStandard"));
        texts.RepairBtn = Label("Text", window.RepairFull.transform);
        texts.RepairTitle = Label("Title", window.WindowRepair.transform);
        texts.FixRepairNow = Label("Text", window.WindowRepair.transform.Find("PayRepair"));
        texts.Passangers = Label("PassangersTitle", info);
        texts.Fines = Label("FinesTitle", info);
        texts.Trips = Label("TripsTitle", info);
        texts.YourRank = Label("YourRank", info);
        texts.NewRank = Label("NextRankAt", info);
        texts.Zvanie = Label("Zvanie", info);
        texts.Level = Label("LevelTitle", Statistic.LevelTop.transform);
        texts.PassangersInfo = Label("PassangersTitle", Menu.CanvasSelectMaps.transform);
        texts.RewardButton = Label("Text", Canvas.Find("RewardTimer/GoldForVideo"));
        texts.Lock = Label("Text", window.LockButton.transform);
        Label("StationsTitle", Menu.CanvasSelectMaps.transform).gameObject.AddComponent<TextLoc>().key = "ss_stations";
    }

    /// <summary>M14's map prize: the levels that open a line (15, 30, 60) show it among their prizes.</summary>
    static void MapPrizes(LvlUpModel model)
    {
        var map = Prize<PrizeMap>();
        foreach (int level in new[] { 14, 29, 59 })
            model.lvlPrizes[level].prizes.Add(new LvlUpModel.LvlPrizes.Prize { prize = map, count = 1 });
    }
}
