// The core of the ride scenes ("game0".."game3", "game"): the line (route, stations, signals, speed
// areas), the train prefabs and their spawner, the ride's managers and the HUD, with the Inspector
// values the classes of jobs R1-R6 look up. The train runs along +z, the platforms are on its right
// (+x). Line N ("game" is line 0) has N + 2 stations, 400 m apart from 300 m on; a signal 100 m
// before each sets the limit up to the next (40 km/h, then 60, 40...). Art is left blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class RideScene
{
    /// <summary>The trains in TrainSpawnManager's prefab order; those from 81-720 on have the one-handle (notch) cab.</summary>
    public static readonly string[] TrainNames = { "81-714.1", "81-717.5", "AYG-27", "81-540.1", "81-740", "81-707.E", "F76", "BRC-482", "R-68", "Santa", "81-714.6", "81-720", "81-722", "DKZ15" };
    /// <summary>Where station i's platform starts; its stop point is 90 m further.</summary>
    public static float StationZ(int i) => 300 + 400 * i;

    /// <summary>The UI root, and in it the driving HUD (EndGameNextButton.GameCanvas).</summary>
    public static Transform Canvas, Hud;
    /// <summary>The cabs of the head cars' prefabs (TrainSpawnManager.mainPrefab), for the cab's equipment.</summary>
    public static List<Transform> Cabs;
    public static Transform Managers;
    public static GameController Game;
    public static TrainSpawnManager Spawn;
    public static Route Line;
    public static List<Station> Stations;
    public static PassangerController Passanger;
    /// <summary>The HUD's door buttons (UIDoorsButton's open and close).</summary>
    public static Button DoorsOpen, DoorsClose;

    /// <summary>
    /// Builds the whole scene in a fixed order: the managers first, then the route, then the
    /// stations, which search the route for their door points, and the signals. Next come the
    /// spawner, which takes the collected triggers, and the UI, which needs Game and the signals.
    /// The trains come last and fill Cabs. Put runs each setup lambda before it returns, so a loop
    /// variable captured in a lambda is read at its current value.
    /// </summary>
    static partial void Core(string name)
    {
        // "game" is tested first because name[4] would be out of range on a four-letter name.
        // Otherwise the fifth character is read as a digit, so "game2" gives level 2 and 4
        // stations.
        int level = name == "game" ? 0 : name[4] - '0';
        int stations = level + 2;
        // Every manager component below goes on this one object. Game must be set here before Ui
        // runs, since Ui assigns Game.Handle.
        Managers = SceneKit.Obj("Ride").transform;
        var managers = Managers.gameObject;
        Put<SoundPlayer>(managers);
        Put<UtilSkill>(managers, u => u.Check());
        Put<SkinLoader>(managers);
        // Two separate AudioSources on the same object, one for opening and one for closing.
        Put<DoorsSound>(managers, d => { d.open = Put<AudioSource>(managers); d.close = Put<AudioSource>(managers); });
        Put<DoorsController>(managers);
        Put<TTriggerManager>(managers);
        Put<DoorsWait>(managers, d => d.delay = 5);
        // Escape walks the window history (StateGameMenu), which pauses and resumes through this menu:
        // its own Escape key would toggle it a second time, before or after, as the update order falls.
        Put<NGameMenu>(managers, m => { m.CustomUI = true; m.DebugMode = false; m.UseKeyboardEvents = false; });
        Put<TrainSpeedControlManager>(managers, t => { t.overSpeedFirstTimeDelay = 3; t.overSpeedDelay = 2; });
        // With no opening cut-scene here the train may drive at once; the cut-scene's part holds it
        // (moveTrain false) until its tumblers start it.
        Game = Put<GameController>(managers, g => { g.maxTickets = 5; g.moveTrain = true; });

        // Point 0 lies under the spawn point: the follower that reaches it counts a respawn, so the
        // train sets off toward point 1.
        Line = Add<Route>("Route");
        // A new list is set here, so the route starts with no points.
        Line.points = new List<Transform>();
        // A point every 20 m from 0 to 400 m past StationZ(stations), one index beyond the last
        // station. For "game" (2 stations) that ends at 1500, giving 76 points. Every value is a
        // whole multiple of 20 and exact in float, which the equality search for door points
        // depends on.
        for (float z = 0; z <= StationZ(stations) + 400; z += 20)
        {
            var point = SceneKit.Obj("Point", Line.transform).transform;
            point.localPosition = new Vector3(0, 0, z);
            Line.points.Add(point);
        }

        // Collected in creation order and handed to the spawner: for each station, the passenger
        // trigger, then enter, then exit.
        var triggers = new List<TTrigger>();
        Stations = new List<Station>();
        for (int i = 0; i < stations; i++)
        {
            float z = StationZ(i);
            // IndexStation is 0-based, while the shown name is 1-based. rightDoors matches the
            // platforms on +x.
            var station = Add<Station>("Station " + (i + 1), null, s => { s.IndexStation = i; s.NameStation = "Station " + (i + 1); s.rightDoors = true; });
            // The station has no parent, so the local positions set on its children below are
            // offsets from the platform start.
            station.transform.position = new Vector3(0, 0, z);
            station.arrived = Put<AudioSource>(station.gameObject);
            station.ambience = Put<AudioSource>(SceneKit.Obj("Ambience", station.transform, false));
            station.navMeshBuilder = Put<LocalNavMeshBuilder>(station.gameObject);
            // Forward stop 90 m into the station and backward stop 10 m in, which is z 390 and 310
            // for station 0.
            station.stopPositionForward = Place(SceneKit.Obj("Stop", station.transform).transform, 0, 90);
            station.stopPositionBackward = Place(SceneKit.Obj("StopBack", station.transform).transform, 0, 10);
            // The platform box is 3 x 2 x 96, centred 4.5 m right and 50 m in, so it covers x 3 to
            // 6 and z +2 to +98 of the station.
            station.passangerSpawnCollder = Box(Place(SceneKit.Obj("Platform", station.transform).transform, 4.5f, 50), new Vector3(3, 2, 96), false);
            // Ten exits at 5, 15 ... 95 m in, 8 m right, which is beyond the platform box's outer
            // edge at x 6.
            for (int exit = 5; exit < 100; exit += 10)
                station.exitPoint.Add(Place(SceneKit.Obj("Exit", station.transform).transform, 8, exit));
            // A trigger that covers the first 100 m of the station along the rails.
            station.trainScanCollider = Put<TrainScanCollider>(Box(Place(SceneKit.Obj("Track", station.transform).transform, 0, 50), new Vector3(4, 4, 100), true).gameObject);
            // SpawnPassangers is called 150 m before the platform start (z 150 for station 0),
            // which is 50 m before that station's signal.
            triggers.Add(Trigger("Passangers", z - 150, station, "SpawnPassangers"));
            foreach (bool enter in new[] { true, false })
            {
                // An enter part at the platform start and an exit part at z + 105, just past the
                // track trigger's end. Only the enter part of the last station is marked finish.
                var part = Put<StationEnter>(SceneKit.Obj(enter ? "Enter" : "Exit"), e => { e.enter = enter; e.station = station; e.Target = station.stopPositionForward; e.StartTarget = station.transform; e.finish = enter && i == stations - 1; });
                triggers.Add(Trigger(part.gameObject, enter ? z : z + 105, part, "StationFunction"));
            }
            // The doors may be opened once the follower has passed this point inside the station.
            var doorPoint = Line.points.Find(p => p.position.z == z + 20);
            Put<OpenDoorStations>(doorPoint.gameObject);
            Game.openDoor.Add(doorPoint);
            Stations.Add(station);
        }

        var signals = new List<GameObject>();
        // One signal more than there are stations. The last one, at StationZ(stations) - 100,
        // stands before a station that is never built. For "game" the signals are at 200, 600 and
        // 1000.
        for (int i = 0; i <= stations; i++)
        {
            // The limits alternate: signal 0 warns at 40, signal 1 at 60, signal 2 at 40.
            var signal = Add<SemItem>("Signal " + i, null, s => { s.timeB = 0.5f; s.WarningSpeed = i % 2 == 0 ? 40 : 60; });
            // 2 m right of the track, 100 m before the platform start.
            signal.transform.position = new Vector3(2, 0, StationZ(i) - 100);
            signal.Green = SceneKit.Obj("Green", signal.transform);
            signal.Orange = SceneKit.Obj("Orange", signal.transform);
            signal.Red = SceneKit.Obj("Red", signal.transform);
            signals.Add(signal.gameObject);
            foreach (var limit in new[] { TrainSpeedControlManager.SpeedLimit.slow, TrainSpeedControlManager.SpeedLimit.fast })
            {
                // Two 1 m thick trigger gates per signal, each set to act only on forward travel.
                var area = Put<TrainSpeedArea>(Box(SceneKit.Obj("SpeedArea").transform, new Vector3(8, 8, 1), true).gameObject);
                area.settings = new[] { new TrainSpeedArea.Settings { forward = true, speedLimit = limit } };
                // The slow gate sits 40 m past the signal (StationZ - 60) and the fast gate 150 m
                // into the station. For i = 0 that gives signal 200, slow 240 and fast 450.
                area.transform.position = new Vector3(0, 0, StationZ(i) + (limit == TrainSpeedControlManager.SpeedLimit.slow ? -60 : 150));
            }
        }

        var spawner = Add<TrainSpawner>("Spawner", null, s => { s.forward = true; s.firstRoute = Line; s.firstPoint = Line.points[1]; s.triggers = triggers; });
        // The spawner uses its own transform as the spawn point.
        spawner.spawnPoint = spawner.transform;
        var passanger = SceneKit.Obj("Passanger");
        Put<NavMeshAgent>(passanger);
        Put<Animator>(passanger);
        // The passenger object is passed through EngineHost.MakePrefab, and its result becomes the
        // only entry in passangerPrefabs.
        Passanger = EngineHost.MakePrefab(Put<PassangerController>(passanger, p => { p.col = Box(p.transform, new Vector3(0.5f, 1.8f, 0.5f), false); p.mesh = SceneKit.Obj("Mesh", p.transform); }));
        Put<PassangersManager>(managers, p => { p.passangerPrefabs = new[] { Passanger }; p.panikaSound = Put<AudioSource>(managers); });

        // The canvas must exist before Ui, which builds everything under it.
        Canvas = SceneKit.Ui("Canvas", null).transform;
        Ui(signals);
        // Car adds one cab per head car to this list, so it is created before the spawn loop.
        Cabs = new List<Transform>();
        Spawn = Put<TrainSpawnManager>(managers, m => { m.spawner = spawner; m.NumRouteLevel = level; });
        // Each pass adds a head car and a following car of the same train, so mainPrefab and
        // vagonPrefab share the indices of TrainNames. i >= 11 selects 81-720, 81-722 and DKZ15
        // for the notch cab. Add is called on these lists without creating them, relying on Put
        // having filled them.
        for (int i = 0; i < TrainNames.Length; i++)
        {
            Spawn.mainPrefab.Add(Car(TrainNames[i], true, i >= 11));
            Spawn.vagonPrefab.Add(Car(TrainNames[i], false, false));
        }
    }

    /// <summary>
    /// The UI: the driving HUD (EndGameNextButton.GameCanvas: speedometer, tickets, warnings, doors,
    /// mood, signals, levers) and beside it the stop game, the autopilot and the end-of-ride windows.
    /// </summary>
    static void Ui(List<GameObject> signals)
    {
        // Components for the whole UI go on the canvas itself, while those tied to driving go on
        // the HUD.
        var ui = Canvas.gameObject;
        var hud = Hud = SceneKit.Ui("Game", Canvas).transform;
        Put<EndGameNextButton>(ui, e => { e.GameCanvas = hud.gameObject; e.SkipBtn = SceneKit.Ui("Skip", Canvas); });
        // The microphone's tween is added disabled, like every tween made through Tween.
        Put<VoiceManager>(ui, v => { v.MicObj = SceneKit.Ui("Microphone", Canvas, false); v.mainTween = Tween<TweenAlpha>(v.MicObj); });
        Put<HelpSpeedUI>(hud.gameObject, h => h.Help = SceneKit.Ui("Help", hud));
        Put<CameraButton>(hud.gameObject, c => c.Button = SceneKit.Ui("Camera", hud));
        // Game.Handle is assigned here, so Core must have created Game before calling Ui.
        // BrakeTrain below receives the same handle object.
        Game.Handle = SceneKit.Ui("Handle", hud);
        var type = Put<TypeSpeed>(Game.Handle, t => { t.StandartSpeed = SceneKit.Ui("StandartSpeed", Game.Handle.transform); t.GradSpeed = SceneKit.Ui("GradSpeed", Game.Handle.transform); });
        // The leveler stays on with either lever type (its slider takes input only while the
        // standard root shows), so it also holds the notch trains and drives them by gaze in VR.
        var leveler = Put<UISpeedLeveler>(Game.Handle, l =>
        {
            // The leveler's root is the same object as TypeSpeed's standard root, so its slider
            // and labels live under that root.
            var root = l.StandartSliderRoot = type.StandartSpeed;
            l.slider = Put<Slider>(root);
            l.recomendedSlider = Put<Slider>(SceneKit.Ui("Recomended", root.transform));
            l.maxSpeedLabel = Label("MaxSpeed", root.transform);
            l.recomendedSpeedLabel = Label("RecomendedSpeed", root.transform);
        });
        // Changes to the slider's value reach the leveler only through this listener.
        leveler.slider.onValueChanged.AddListener(value => leveler.OnChange());
        Put<BrakeTrain>(hud.gameObject, b => { b.StopBtn = SceneKit.Ui("EmergencyBrake", hud); b.Handle = Game.Handle; b.BrakeSound = Put<AudioSource>(b.StopBtn); });

        // The speedometer sits on the Speed label, so GetComponent finds that label's Text.
        Put<UISpeedometer>(Label("Speed", hud).gameObject, s =>
        {
            s.Speed = s.GetComponent<Text>();
            s.speedMark = Label("SpeedMark", hud);
            s.labelWarning = Label("Limit", hud);
            s.warningMark = Label("LimitMark", hud);
            // Both the speed and the limit texts are white normally and red over the limit.
            s.normColor = s.WarningNormColor = Color.white;
            s.overSpeedColor = s.WarningColor = Color.red;
        });
        Put<UITickets>(hud.gameObject, t => t.Tickets = Label("Tickets", hud));
        Put<WarningWindow>(hud.gameObject, w =>
        {
            // Two warning slots, each a window with an icon and a text. The five icon sprites are
            // left null.
            w.WarningWindows = new GameObject[2];
            w.Icns = new Image[2];
            w.Descriptions = new Text[2];
            for (int i = 0; i < 2; i++)
            {
                w.WarningWindows[i] = SceneKit.Ui("Warning " + i, hud, false);
                w.Icns[i] = Picture("Icon", w.WarningWindows[i].transform);
                w.Descriptions[i] = Label("Text", w.WarningWindows[i].transform);
            }
            w.IcnWarnings = new Sprite[5];
        });
        // The buttons container is made as a child of the Doors object itself.
        var doors = Put<UIDoorsButton>(SceneKit.Ui("Doors", hud), d => d.MainContainer = SceneKit.Ui("Buttons", d.transform, false));
        doors.open = (DoorsOpen = Put<Button>(SceneKit.Ui("OpenDoors", doors.MainContainer.transform))).gameObject;
        doors.close = (DoorsClose = Put<Button>(SceneKit.Ui("CloseDoors", doors.MainContainer.transform))).gameObject;
        // Both buttons call the same toggle. Train.player is read at click time, so they act on
        // whichever train is the player's at that moment.
        foreach (var button in new[] { DoorsOpen, DoorsClose })
            button.onClick.AddListener(() => Train.player.trainUserController.SwitchDoors());
        Put<UIPassangersCount>(hud.gameObject, p => p.Passangers = Label("Passangers", hud));
        Put<MoodManager>(SceneKit.Ui("Mood", hud), m =>
        {
            // The advanced panel gets a disabled alpha tween, and the percent text and fill sit
            // inside the mood panel.
            m.AdvancedPanel = Picture("Advanced", m.transform);
            Tween<TweenAlphaCanvas>(m.AdvancedPanel.gameObject);
            m.BasePanel = Picture("Base", m.transform);
            m.MoodPanel = SceneKit.Ui("Panel", m.transform, false);
            m.FillMood = Picture("Fill", m.MoodPanel.transform);
            m.uiMood = Label("Percent", m.MoodPanel.transform);
            m.DurationLerp = 1;
            m.GoodMood = Color.green;
            m.MiddleMood = Color.yellow;
            m.BadMood = Color.red;
        });
        Put<SemaphoreController>(SceneKit.Ui("Signal", hud), s =>
        {
            s.Interface = SceneKit.Ui("Interface", s.transform);
            s.TweenSem = Tween<TweenScale>(s.Interface);
            s.greenSemImage = SceneKit.Ui("Green", s.Interface.transform);
            s.orangeSemImage = SceneKit.Ui("Orange", s.Interface.transform);
            s.redSemImage = SceneKit.Ui("Red", s.Interface.transform);
            s.DistanceText = Label("Distance", s.Interface.transform);
            // itemSem takes the signals in creation order, which is also their order along +z.
            s.itemSem = signals.ToArray();
            s.GreenColor = Color.green;
            s.RedColor = Color.red;
        });
        Put<SignsVizualizer>(SceneKit.Ui("Signs", hud), s =>
        {
            s.fast = SceneKit.Ui("Fast", s.transform);
            s.slow = SceneKit.Ui("Slow", s.transform);
            s.stationPrepare = SceneKit.Ui("Prepare", s.transform);
            s.stationStop = SceneKit.Ui("Stop", s.transform);
            // The UILabel goes on the Signs object itself.
            s.warningSpeed = Put<UILabel>(s.gameObject);
        });

        // The stop game and its score pop-up hang directly under the canvas, not under the HUD.
        Put<StationStopTrain_MiniGame>(ui, m =>
        {
            m.WindowMiniGame = SceneKit.Ui("StopGame", Canvas, false);
            m.TrainInterface = Picture("Train", m.WindowMiniGame.transform).gameObject;
            Tween<TweenColorCanvas>(m.TrainInterface);
            m.TrainMove = Put<Slider>(SceneKit.Ui("Distance", m.WindowMiniGame.transform));
            m.PopUpStop = SceneKit.Ui("StopScore", Canvas, false);
            m.icnTrain = Tween<TweenColorCanvas>(Picture("Train", m.PopUpStop.transform).gameObject);
            m.Description = Label("Text", m.PopUpStop.transform);
            m.Coins = Label("Coins", m.PopUpStop.transform);
            m.CoinIcn = Picture("Coin", m.PopUpStop.transform);
            // Reward builds a button that carries its own coins label.
            m.reward = Reward(m.PopUpStop.transform);
            m.Red = Color.red;
            m.Orange = new Color32(255, 165, 0, 255);
            m.Green = Color.green;
            m.RedZone = 15;
            m.GreenZone1 = 6;
            m.GreenZone2 = 2;
            m.EndMiniGameNumber = 1;
        });
        // One choose window is shared: both the autopilot panel and the coin counter receive it.
        var choose = SceneKit.Ui("Choose", Canvas, false);
        Put<AutopilotV1>(SceneKit.Ui("AutopilotPanel", Canvas), a =>
        {
            a.ChooseWindow = choose;
            a.AutoPilotBtn = SceneKit.Ui("Autopilot", a.transform);
            // The button's image is the Image put on the same object.
            a.autopilotBtn = Put<Button>(a.AutoPilotBtn, b => b.image = Put<Image>(a.AutoPilotBtn));
            a.PilotController = Tween<TweenTransform>(SceneKit.Ui("Pilot", a.transform)).gameObject;
            a.ManualController = Tween<TweenTransform>(SceneKit.Ui("Manual", a.transform)).gameObject;
            a.CommandText = Label("Console", a.transform).gameObject;
            Tween<TweenColorCanvas>(a.CommandText);
            a.Lamp = Tween<TweenAlphaCanvas>(SceneKit.Ui("Lamp", a.transform));
            a.userSlider = Put<Slider>(SceneKit.Ui("Speed", a.transform));
        });
        var coins = Put<UICoinCounter>(ui, c =>
        {
            c.ChooseCanvas = choose;
            c.FailWindow = SceneKit.Ui("Fail", Canvas, false);
            c.ScoresWindow = SceneKit.Ui("Scores", Canvas, false);
            c.reward = Reward(c.ScoresWindow.transform);
            c.progressPlayer = Picture("Progress", c.ScoresWindow.transform);
            c.passangersCount = Label("Passangers", c.ScoresWindow.transform);
            c.ticketsCount = Label("Tickets", c.ScoresWindow.transform);
            c.machinistName = Label("Name", c.ScoresWindow.transform);
            c.LevelMain = Label("Level", c.ScoresWindow.transform);
            c.targetNext = Label("Next", c.ScoresWindow.transform);
        });
        // The fail counters go into the coin counter's fail window, so the counter must be built
        // first.
        var fail = coins.FailWindow.transform;
        Put<FailContainer>(ui, f =>
        {
            f.OverSpeedCount = Label("OverSpeed", fail);
            f.MissStationCount = Label("MissStation", fail);
            f.WrongStopCount = Label("WrongStop", fail);
            f.CrashCause = SceneKit.Ui("Crash", fail, false);
        });
    }

    /// <summary>A car of the named train: the head car carries the player's controls, cab and boarding bar.</summary>
    static Train Car(string name, bool head, bool oneHandle)
    {
        // Head cars take the bare train name, and following cars get " car" appended.
        var car = SceneKit.Obj(name + (head ? "" : " car"));
        Put<Rigidbody>(car);
        // The body box is 3 x 3 x 19, centred 10 m back, so it spans z -19.5 to -0.5 behind the
        // car's origin. The link point at -20 sits just past its rear.
        Box(car.transform, new Vector3(3, 3, 19), false).center = new Vector3(0, 1.5f, -10);
        var train = Put<Train>(car, t => { t.NameTrain = name; t.isPlayer = t.mainTrain = head; t.vagonCapacity = 40; });
        var follower = Put<RouteFollower>(car, f => { f.Main = head; f.forward = true; f.target = SceneKit.Obj("Target", car.transform).transform; });
        Put<TrainController>(car, c => { c.follower = follower; c.maxSpeed = 80; });
        train.vagonLink = Place(SceneKit.Obj("VagonLink", car.transform).transform, 0, -20);
        // The salon trigger is slightly smaller than the body, with the same centre. It serves
        // both as PassangerInsideScan's volume and as stayCollider.
        var salon = Box(SceneKit.Obj("Salon", car.transform).transform, new Vector3(2.6f, 2.4f, 18), true);
        salon.center = new Vector3(0, 1.5f, -10);
        Put<PassangerInsideScan>(salon.gameObject);
        train.stayCollider = salon;
        // One door set per side at mid-car, 1.5 m out. The right doors face the +x platforms.
        train.leftDoors = new[] { Door(car.transform, -1.5f) };
        train.rightDoors = new[] { Door(car.transform, 1.5f) };
        if (head)
        {
            // TrainController was put on this car above, so GetComponent finds it.
            Put<TrainUserControls>(car, u => u.tc = car.GetComponent<TrainController>());
            Put<TrainPassangerMood>(car);
            Put<TrainSemaphor>(car);
            var bar = Put<CalculatePassFiller>(SceneKit.Ui("Boarding", car.transform), f => f.Filler = Picture("Filler", f.transform));
            Put<CalculatePassangersController>(car, c => c.view = Put<CalculatePassangersView>(SceneKit.Ui("View", bar.transform)));
            // The new cab is added to the list first, and Cab then receives it as the list's last
            // item.
            Cabs.Add(SceneKit.Obj("Cab", car.transform).transform);
            Cab(Cabs[Cabs.Count - 1], oneHandle);
        }
        // Both head and following cars are returned through EngineHost.MakePrefab.
        return EngineHost.MakePrefab(train);
    }

    /// <summary>The cab's levers (two handles, or one with notches) and its doors, autopilot and emergency brake buttons.</summary>
    static void Cab(Transform cab, bool oneHandle)
    {
        // Notch trains get one lever with a FixedSlider over its slider, starting at 0.5. Other
        // trains get separate speed and brake levers, tied together by TwoHandleControlls.
        if (oneHandle)
        {
            var lever = SceneKit.Ui("Lever", cab);
            var slider = Put<Slider>(lever, s => s.value = 0.5f);
            var notches = Put<FixedSlider>(lever, f => f.MainSlider = slider);
            // Two handle components share the lever: FixedSliderCabineUI moves the Model object
            // and SpeedHandle moves the lever itself, both with EndHandle 60 along x. The
            // two-handle levers below use 40.
            Put<FixedSliderCabineUI>(lever, h => { h.fSlider = notches; h.view = SceneKit.Obj("View", cab); h.HandleSpeed = SceneKit.Obj("Model", cab).transform; h.EndHandle = 60; h.InputAxis = Vector3.right; });
            Put<SpeedHandle>(lever, h => { h.HandleSpeed = lever.transform; h.EndHandle = 60; h.InputAxis = Vector3.right; });
        }
        else
        {
            // Each lever's Slider sits on its own object, with its view as a child object.
            var speed = Put<SpeedCabineUI>(SceneKit.Ui("SpeedLever", cab), h => { h.slider = Put<Slider>(h.gameObject); h.view = SceneKit.Obj("View", h.transform); h.HandleSpeed = h.transform; h.EndHandle = 40; h.InputAxis = Vector3.right; });
            var brake = Put<BreakHandleCabineUI>(SceneKit.Ui("BrakeLever", cab), h => { h.slider = Put<Slider>(h.gameObject); h.view = SceneKit.Obj("View", h.transform); h.HandleSpeed = h.transform; h.EndHandle = 40; h.InputAxis = Vector3.right; h.breakSound = Put<AudioSource>(h.gameObject); });
            Put<TwoHandleControlls>(cab.gameObject, t => { t.speedSlider = speed.slider; t.breakSlider = brake.slider; });
        }
        // These three cab buttons are added for both lever types.
        Put<DoorsCabineButton>(SceneKit.Obj("CabDoors", cab));
        Put<AutopilotCabineBtn>(SceneKit.Obj("CabAutopilot", cab));
        Put<BreakStopCabineButton>(SceneKit.Obj("CabEmergencyBrake", cab));
    }

    static Doors Door(Transform car, float x)
    {
        // The door set sits at mid-car, at the x passed in. Its two leaves are child objects, and
        // the axis points along the car.
        var doors = Put<Doors>(Place(SceneKit.Obj("Doors", car).transform, x, -10).gameObject, d => d.axis = new Vector3(0, 0, 0.7f));
        doors.left = SceneKit.Obj("Left", doors.transform).transform;
        doors.right = SceneKit.Obj("Right", doors.transform).transform;
        return doors;
    }

    static RewardGameplay Reward(Transform parent)
    {
        // A Button and a RewardGameplay on one object, with the coins label as its child.
        var reward = SceneKit.Ui("Reward", parent);
        Put<Button>(reward);
        return Put<RewardGameplay>(reward, r => r.coins = Label("Coins", reward.transform));
    }

    /// <summary>A trigger on the line that calls the target's method once the player's train enters it.</summary>
    static TTrigger Trigger(string name, float z, MonoBehaviour target, string method) => Trigger(SceneKit.Obj(name), z, target, method);

    static TTrigger Trigger(GameObject go, float z, MonoBehaviour target, string method)
    {
        // An 8 x 8 x 1 trigger box, wide and tall across the track and thin along z. z is set as a
        // world position.
        Box(go.transform, new Vector3(8, 8, 1), true);
        go.transform.position = new Vector3(0, 0, z);
        return Put<TTrigger>(go, t => { t.isCriteriaPlayer = true; t.onTriggerEnter.Add(new EventDelegate(target, method)); });
    }

    static Transform Place(Transform t, float x, float z)
    {
        // Only x and z are set, local to the parent. The same transform is returned so calls can
        // be chained.
        t.localPosition = new Vector3(x, 0, z);
        return t;
    }

    static BoxCollider Box(Transform t, Vector3 size, bool trigger) => Put<BoxCollider>(t.gameObject, b => { b.size = size; b.isTrigger = trigger; });

    static Text Label(string name, Transform parent) => Put<Text>(SceneKit.Ui(name, parent));
    static Image Picture(string name, Transform parent) => Put<Image>(SceneKit.Ui(name, parent));

    /// <summary>A tween that waits to be played, as the scene's tweens do.</summary>
    static T Tween<T>(GameObject go) where T : UITweener => Put<T>(go, t => t.enabled = false);

    /// <summary>A new object holding a new component, set up by the action.</summary>
    public static T Add<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component => Put(SceneKit.Obj(name, parent), setup);

    /// <summary>
    /// Adds a component as a scene file gives it: Unity's serializer leaves no Inspector field null
    /// (arrays and lists empty, strings blank, serializable classes made); then the action sets it up.
    /// </summary>
    public static T Put<T>(GameObject go, Action<T> setup = null) where T : Component
    {
        // AddComponent runs Awake at once on an active object, so Awake sees the fields before the
        // filling and setup below.
        var c = go.AddComponent<T>();
        // With NonPublic, GetFields returns the private fields declared by T itself but not those
        // of its base classes, so the latter are never filled.
        foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var t = f.FieldType;
            // Skipped here are readonly fields, non-public fields without SerializeField, and
            // fields already non-null, which keeps initializer values. Value-type fields box to a
            // non-null object, so they are always skipped.
            if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
            // Strings get "", arrays get a zero-length array of their element type, and lists get
            // a new instance. A [Serializable] class also gets a new instance if it has a public
            // parameterless constructor and is neither a delegate nor a UnityEngine.Object.
            if (t == typeof(string)) f.SetValue(c, "");
            else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
                || t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t) && !typeof(UnityEngine.Object).IsAssignableFrom(t))
                f.SetValue(c, Activator.CreateInstance(t));
        }
        // The setup runs after the filling and before Put returns, so it can add to lists such as
        // exitPoint or openDoor without creating them.
        setup?.Invoke(c);
        return c;
    }
}
