// The cab part of the ride scenes: horn, lights, announcer, cameras and the microphone (R7), the crash
// (R8), the end of the ride and the in-game menu (R9), the opening cut-scene (R10) and the tutorial
// line "game0" (R11), with the Inspector values their classes look up. It hangs its objects on the
// core part's line, HUD and train prefabs. Art and sounds are blank.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class RideScene
{
    /// <summary>The HUD's cab buttons.</summary>
    public static Button LightCabine, LightExterior, Informator, HornButton, CameraSwitch;
    /// <summary>The microphone panel's buttons: record and stop an announcement, test the microphone.</summary>
    public static Button Record, TestMicrophone;
    /// <summary>The cut-scene's four cab switches and its skip button.</summary>
    public static Button[] Tumblers;
    public static Button Skip;
    /// <summary>The end of the line's continue and finish buttons; the pause window's resume button.</summary>
    public static Button Continue, Finish, Resume;

    static partial void Cab(string name)
    {
        var ui = Canvas.gameObject;
        var hud = Hud;
        var managers = Managers.gameObject;
        // "game0" is the first line, and the tutorial line while the profile still needs the tutorial:
        // that always gets the first train.
        bool tutorial = name == "game0" && Stats.needTutor;
        if (tutorial)
        {
            var spawn = Spawn;
            Spawn = Put<TutorialTrainSpawner>(managers, t => { t.spawner = spawn.spawner; t.mainPrefab = spawn.mainPrefab; t.vagonPrefab = spawn.vagonPrefab; });
            Object.DestroyImmediate(spawn);
        }

        var horn = Put<Horn>(managers, h => h.hornSource = Sound(managers, Clip("Horn", 2)));
        Put<AutoInformator>(managers, a =>
        {
            a.source = Sound(managers, null);
            a.male = Announcements("");
            a.female = Announcements(" (female)");
        });

        var lights = SceneKit.Ui("Lights", hud);
        var cabine = Put<SwitchCabine>(hud.gameObject, s => { s.TrWithoutLight = new[] { "F76" }; s.BreakForceBtn = hud.Find("EmergencyBrake").GetComponent<RectTransform>(); });
        LightCabine = HudButton("Cabine", lights.transform, cabine.ActionCabineLight);
        LightExterior = HudButton("Exterior", lights.transform, cabine.ActionLight);
        cabine.LightsBtns = new[] { LightCabine.image, LightExterior.image };
        var right = SceneKit.Ui("RightPanel", hud);
        Informator = HudButton("Informator", right.transform, Put<MultipleEvent>(right, m => m.idEvent = "InformatorClick").SendParam);
        HornButton = HudButton("Horn", right.transform, horn.VRHorn);
        var camera = hud.GetComponent<CameraButton>();
        CameraSwitch = HudButton(camera.Button, camera.ButtonClick);
        foreach (var station in Stations)
        {
            station.stationCamera = SceneKit.Obj("StationCamera", station.transform, false);
            station.LookAtCamera = SceneKit.Obj("LookAtCamera", station.transform);
        }

        var voice = ui.GetComponent<VoiceManager>();
        voice.voice = Sound(ui, null);
        // The record button answers once its panel is in; a recording can be stopped once its popup is in.
        voice.mainTween.onFinished.Add(new EventDelegate(voice.Reset));
        var recording = SceneKit.Ui("Recording", voice.MicObj.transform);
        voice.tweenAlpha = new UITweener[] { Tween<TweenAlpha>(recording) };
        voice.tweenAlpha[0].onFinished.Add(new EventDelegate(voice.PopUpEnd));
        Record = HudButton("Record", voice.MicObj.transform, voice.ClickRecord);
        // Passengers hurry while an announcement plays.
        Put<ThirdPersonCharacter>(Passanger.gameObject);
        Put<PassangerPanic>(Passanger.gameObject);
        Put<VoiceRecFile>(ui);
        var playBack = Put<PlayBackVoice>(voice.MicObj, p => p.voice = Sound(p.gameObject, null));
        TestMicrophone = HudButton("Test", voice.MicObj.transform, playBack.Record);

        for (int i = 0; i < Cabs.Count; i++)
            CabEquipment(Spawn.mainPrefab[i], Cabs[i]);

        CutScene(lights, right);
        Crash();
        EndOfRide(hud);
        if (tutorial)
            Tutorial(hud, lights, right);
    }

    /// <summary>
    /// The tutorial line: the steps of TutorialController, each with its hint panel and buttons, the
    /// end of the tutorial, and on the first train's cab the hint assistant with its lever hints.
    /// </summary>
    static void Tutorial(Transform hud, GameObject lights, GameObject right)
    {
        var panel = SceneKit.Ui("Tutorial", Canvas).transform;
        var machinist = SceneKit.Obj("Machinist", null, false);
        var autopilot = Canvas.GetComponentInChildren<AutopilotV1>();
        var end = Put<TutorialGame>(SceneKit.Ui("TutorialEnd", panel, false), t => t.TutorialContent = new[] { SceneKit.Ui("Done", t.transform, false) });
        HudButton("Menu", end.TutorialContent[0].transform, end.GoToMenu);
        var steps = new List<baseTutorial>
        {
            Step<Tutorial1_Start>(panel, t => { t.TutorUI = Hint(panel, "Welcome"); t.nextButton = HudButton("Next", t.TutorUI.transform, null); t.TutorModels = SceneKit.Obj("Machinists", null, false); t.machinists = new[] { machinist }; }),
            Step<Tutorial2_CutScene>(panel, t => t.TutorUI = Hint(panel, "Switches")),
            Step<Tutorial3_Light>(panel, t => { t.enabled = new[] { Hint(panel, "Lights") }; t.lightCabine = LightCabine; t.lightExterior = LightExterior; t.clickLight1 = SceneKit.Ui("Click", lights.transform, false); t.clickLight2 = SceneKit.Ui("Click", lights.transform, false); }),
            Step<Tutorial4_RightPanel>(panel, t => { t.enabled = new[] { Hint(panel, "RightPanel") }; t.informator = Informator; t.gudok = HornButton; t.clickInformator = SceneKit.Ui("Click", right.transform, false); t.clickGudok = SceneKit.Ui("Click", right.transform, false); }),
            Step<Tutorial5_HandleSlider>(panel, t => { t.enabled = new[] { Hint(panel, "Lever") }; t.slider = Game.Handle.GetComponentInChildren<UISpeedLeveler>().slider; }),
            Step<Tutorial6_RouteLine>(panel, t => { t.tutorUI = Hint(panel, "RouteLine"); t.nextButton = HudButton("Next", t.tutorUI.transform, null); t.RouteLine = SceneKit.Ui("RouteLine", hud, false); Put<Image>(t.RouteLine); }),
            Step<Tutorial7_SwitchCamera>(panel, t => { t.tutorUI = Hint(panel, "Camera"); t.cameraButton = CameraSwitch; t.cameraLightUI = SceneKit.Ui("Click", CameraSwitch.transform, false); }),
            Step<Tutorial8_Semaphores>(panel, t => { t.tutorUI = Hint(panel, "Signals"); t.nextButton = HudButton("Next", t.tutorUI.transform, null); t.SemaphoresUI = hud.Find("Signal").gameObject; }),
            Step<Tutorial9_Station>(panel, t =>
            {
                t.tutorUI_1 = HudButton("Station", panel, null).gameObject;
                t.tutorUI_2 = HudButton("Drive", panel, null).gameObject;
                t.tutorUI_1.SetActive(false);
                t.tutorUI_2.SetActive(false);
                t.autopilotBtn = autopilot.autopilotBtn;
                t.handleSlider = Game.Handle;
            }),
            Step<Tutorial10_Examen>(panel, t =>
            {
                t.tutorUI = HudButton("Exam", panel, null).gameObject;
                t.winUI = HudButton("Passed", panel, null).gameObject;
                t.looseUI = HudButton("Failed", panel, null).gameObject;
                foreach (var window in new[] { t.tutorUI, t.winUI, t.looseUI })
                    window.SetActive(false);
                t.restartBlackScreen = Picture("BlackScreen", panel);
                Tween<TweenAlphaCanvas>(t.restartBlackScreen.gameObject);
                t.station = Stations[1];
                t.EndGameObject = end.gameObject;
                // The exam is tried again from 150 m before the second station.
                t.respawnFail = Add<TrainSpawner>("ExamSpawner", null, r =>
                {
                    r.forward = true;
                    r.firstRoute = Line;
                    r.triggers = Spawn.spawner.triggers;
                    r.spawnPoint = Place(r.transform, 0, StationZ(1) - 150);
                    r.firstPoint = Line.points.Find(p => p.position.z > StationZ(1) - 150);
                });
            }),
        };
        Put<TutorialController>(panel.gameObject, c => c.states = steps);
        Assistant(Spawn.mainPrefab[0]);
    }

    /// <summary>The hint assistant on a two-handle cab: a marker shown at the lever or button to use, and each hint's text.</summary>
    static void Assistant(Train car)
    {
        var cab = Cabs[0];
        var go = cab.gameObject;
        var levers = cab.GetComponent<TwoHandleControlls>();
        Slider speed = levers.speedSlider, brake = levers.breakSlider;
        Transform speedPoint = speed.transform, brakePoint = brake.transform, doors = cab.Find("Doors");
        GameObject Text(string hint) => SceneKit.Obj(hint, cab, false);
        // The driver, whose hand the station step guides to the levers.
        var driver = Put<IKTutorialMachinist>(SceneKit.Obj("Driver", cab), d => { d.rightHandPos = speedPoint; d.rightHandRotation = speedPoint; });
        Put<Animator>(driver.gameObject);
        Put<TutorialUserAssist>(go, a =>
        {
            a.hudPrefab = EngineHost.MakePrefab(SceneKit.Obj("HintMarker"));
            a.speedTwoHandleTutorial = Put<SpeedTwoHandleTutorial>(go, h => { h.SpeedTutorialCanvas = Text("SpeedHint"); h.BreakTutorialCanvas = Text("ReleaseBrakeHint"); h.speedSlider = speed; h.breakSlider = brake; h.speedHudPoint = speedPoint; h.breakHudPoint = brakePoint; });
            a.speedOneHandleTutorial = Put<SpeedOneHandleTutorial>(go, h => { h.SpeedTutorialCanvas = Text("LeverHint"); h.speedSlider = speed; h.speedHudPoint = speedPoint; });
            a.stopInStationTwoHandleTutorial = Put<StopInStationTwoHandleTutorial>(go, h => { h.speedTutorialCanvas = Text("StationSpeedHint"); h.breakTutorialCanvas = Text("StationBrakeHint"); h.speedSlider = speed; h.breakSlider = brake; h.speedHudPoint = speedPoint; h.breakHudPoint = brakePoint; });
            a.overSpeedTwoHandleTutorial = Put<OverSpeedTwoHandleTutorial>(go, h => { h.speedTutorialCanvas = Text("OverSpeedHint"); h.breakTutorialCanvas = Text("OverSpeedBrakeHint"); h.speedSlider = speed; h.breakSlider = brake; h.speedHudPoint = speedPoint; h.breakHudPoint = brakePoint; });
            a.openDoorsTutorial = Put<OpenDoorsTutorial>(go, h => { h.openDoorsTutorialCanvas = Text("OpenDoorsHint"); h.openDoorsHudPoint = doors; });
            a.closeDoorsTutorial = Put<CloseDoorsTutorial>(go, h => { h.closeDoorsTutorialCanvas = Text("CloseDoorsHint"); h.closeDoorsHudPoint = doors; });
        });
        EngineHost.MakePrefab(car);
    }

    static T Step<T>(Transform panel, System.Action<T> setup) where T : baseTutorial => Put(SceneKit.Ui(typeof(T).Name, panel), setup);

    static GameObject Hint(Transform panel, string name) => SceneKit.Ui(name, panel, false);

    /// <summary>
    /// Past the end of the line: the depot, 400 m after the last station, then the dead end with its
    /// crash (debris, smoke and sounds); and the rescue game's countdown.
    /// </summary>
    static void Crash()
    {
        var depot = Line.points.Find(p => p.position.z >= StationZ(Stations.Count - 1) + 400);
        Put<ItemDepo>(depot.gameObject);
        Game.depoPoint.Add(depot);
        Add<CrashTrain>("Crash", Line.points[Line.points.Count - 1], c =>
        {
            c.crashSound = Sound(c.gameObject, Clip("Crash", 3));
            c.fireSound = Sound(c.gameObject, Clip("Fire", 5));
            c.trashParticle = SceneKit.Obj("Trash", c.transform, false);
            c.bigTrashParticle = SceneKit.Obj("BigTrash", c.transform, false);
            c.cloudParticle = SceneKit.Obj("Cloud", c.transform, false);
            c.smallSmokeParticle = SceneKit.Obj("SmallSmoke", c.transform, false);
            c.bigSmokeParticle = SceneKit.Obj("BigSmoke", c.transform, false);
            c.flameParticle = SceneKit.Obj("Flame", c.transform, false);
        });
        Put<MiniGameCrashController>(SceneKit.Ui("CrashGame", Canvas), m =>
        {
            m.view = Put<MiniGameCrashView>(SceneKit.Ui("Countdown", m.transform, false));
            Put<Animator>(m.view.gameObject);
            typeof(MiniGameCrashView).GetField("time", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m.view, Label("Time", m.view.transform));
            RescueFromTheDeadEnd(m.view.gameObject);
        });
    }

    /// <summary>
    /// The rescue: once the crash starts it the stopped train is no longer fined for standing in the
    /// tunnel, and when the countdown shows, the train is set back at the dead end facing the way it
    /// came (the line's return spawner), to drive back to the depot.
    /// </summary>
    static void RescueFromTheDeadEnd(GameObject countdown)
    {
        Put<RecieveEvent>(countdown.transform.parent.gameObject, r => { r.IdEvent = "MiniGameCrash"; r.Events.AddListener(Managers.GetComponent<DoorsWait>().StopCheckTooSlow); });
        var end = Line.points[Line.points.Count - 1];
        var back = Add<TrainSpawner>("ReturnSpawner", null, r => { r.forward = false; r.firstRoute = Line; r.firstPoint = Line.points[Line.points.Count - 2]; r.triggers = Spawn.spawner.triggers; });
        back.transform.SetPositionAndRotation(end.position, Quaternion.Euler(0, 180, 0));
        back.spawnPoint = back.transform;
        Put<EventOnEnable>(countdown, e => e.EventActivate.AddListener(back.RespawnTrain));
    }

    /// <summary>
    /// The end of the line (the continue-or-finish window), the score window with its level-up, the fail
    /// window's and the pause window's buttons, the pause window's money (gold and silver held), and the
    /// window history that Escape walks back.
    /// </summary>
    static void EndOfRide(Transform hud)
    {
        var ui = Canvas.gameObject;
        var menu = Managers.GetComponent<NGameMenu>();
        var coins = ui.GetComponent<UICoinCounter>();
        var scores = coins.ScoresWindow.transform;
        coins.speed = 0.1f;
        coins.minSpeed = 0.02f;
        coins.Silver = Label("Silver", scores);
        coins.goldCount = Label("Gold", scores);
        coins.PassMood = Label("Mood", scores);
        coins.winText = SceneKit.Ui("Win", scores, false);
        coins.failText = SceneKit.Ui("Fail", scores, false);
        coins.lvlUpTween = Tween<TweenScale>(coins.LevelMain.gameObject);
        coins.BtnsWin = new[] { HudButton("Menu", scores, menu.OnMenuButton_Click).gameObject };
        coins.BtnsFail = new[] { HudButton("Restart", scores, menu.OnRestartButton_Click).gameObject };
        Continue = HudButton("Continue", coins.ChooseCanvas.transform, coins.CloseChoose);
        Continue.onClick.AddListener(Game.EnableSpeed);
        Finish = HudButton("Finish", coins.ChooseCanvas.transform, coins.FinishGame);
        HudButton("Restart", coins.FailWindow.transform, menu.OnRestartButton_Click);
        HudButton("Menu", coins.FailWindow.transform, menu.OnMenuButton_Click);
        Put<Timer>(hud.gameObject, t => { t.text = Label("Time", hud); t.TimerWinLoose = Label("Time", scores); });
        // The line ends at the far end of the last platform; the tutorial's ends with its exam, which
        // puts back a train that leaves that platform.
        if (!(Spawn is TutorialTrainSpawner))
        {
            var endLevel = Add<EndLevelTrain>("EndLevel");
            Box(endLevel.transform, new Vector3(8, 8, 1), true);
            endLevel.transform.position = new Vector3(0, 0, StationZ(Stations.Count - 1) + 100);
        }

        MenuScene.LevelUp(Canvas);
        // The daily missions count the ride's events (horn, announcements, passengers, trips).
        MenuScene.Missions(Canvas);

        var pause = SceneKit.Ui("Pause", Canvas, false);
        Put<MoneyPause>(pause, m => { m.Gold = Label("Gold", pause.transform); m.Silver = Label("Silver", pause.transform); });
        Resume = HudButton("Resume", pause.transform, Put<SignalGameMenuWindow>(pause, s => s.escapeSignal = true).ClickSignal);
        HudButton("Restart", pause.transform, menu.OnRestartButton_Click);
        HudButton("Menu", pause.transform, menu.OnMenuButton_Click);
        var end = ui.GetComponent<EndGameNextButton>();
        Put<StateGameMenu>(ui);
        Put<NGameMenuStateShower>(ui, s => { s.showOnlyOn = NGameMenu.NGameMenuState.Pause; s.objects = pause; s.EndWindow = coins.ScoresWindow; });
        Put<PauseCostyl>(ui, p => p.OtherFinalWindows = new[] { coins.FailWindow, coins.ScoresWindow, coins.ChooseCanvas });
        Window(ui, "Pause", menu.OnPauseButton_Click, () => pause.SetActive(true), end.OnPause);
        Window(ui, "Game", menu.OnPlayBackButton_Click, () => pause.SetActive(false), end.OnResume);
    }

    /// <summary>What the window history's event (Escape) opens or closes.</summary>
    static void Window(GameObject go, string id, params UnityAction[] calls) => Put<RecieveEvent>(go, r =>
    {
        r.IdEvent = id;
        foreach (var call in calls)
            r.Events.AddListener(call);
    });

    /// <summary>The head car's cab switches, lights, headlamps and cameras.</summary>
    static void CabEquipment(Train car, Transform cab)
    {
        Put<HornCabineButton>(SceneKit.Obj("Horn", cab));
        Put<InsideLightCabineButton>(SceneKit.Obj("CabineLight", cab));
        Put<ExteriorLightCabineButton>(SceneKit.Obj("OutLight", cab));
        Put<InformatorCabineButton>(SceneKit.Obj("Informator", cab));
        Put<CabineInside>(cab.gameObject, c =>
        {
            c.Cabine = new[] { new Material(c.DarkShader = new Shader()) };
            c.HeadLamps = new[] { SceneKit.Obj("HeadLampLeft", car.transform, false), SceneKit.Obj("HeadLampRight", car.transform, false) };
            c.LightIndicator = new[] { SceneKit.Obj("LightOn", cab, false), SceneKit.Obj("LightOff", cab) };
            c.HeadLampsIndicator = new[] { SceneKit.Obj("HeadLampsOn", cab), SceneKit.Obj("HeadLampsOff", cab) };
        });
        // Camera 0 is the cab; the cameras keys switch between the first four, the HUD button runs through all seven.
        var views = new GameObject[7];
        for (int i = 0; i < views.Length; i++)
            views[i] = SceneKit.Obj("Camera " + i, car.transform, i == 0);
        Put<ChangeCameraManager>(car.gameObject, m => m.cameraList = new[] { views[0], views[1], views[2], views[3] });
        var controls = car.GetComponent<TrainUserControls>();
        controls.CamObjects = views;
        controls.MainCam = views[0];
        EngineHost.MakePrefab(car);
    }

    /// <summary>
    /// The opening cut-scene: its cameras, the four cab switches (each turning its own lever) and the
    /// skip button. The train is held until the switches or the skip start it.
    /// </summary>
    static void CutScene(params GameObject[] itemsGamePlay)
    {
        Game.moveTrain = false;
        var scene = Add<StartCutScene>("CutScene", null, c =>
        {
            c.StartCamera = SceneKit.Obj("StartCamera", c.transform, false);
            c.MainCam = SceneKit.Obj("MainCamera");
            c.CamsCut = new[] { SceneKit.Obj("CutCamera 1", c.transform, false), SceneKit.Obj("CutCamera 2", c.transform, false) };
            c.Lenses = SceneKit.Obj("Lenses", c.transform);
            c.shakeCam = Tween<TweenPosition>(c.StartCamera);
        });
        Put<EnableEngine>(Managers.gameObject, e => e.item = Sound(e.gameObject, Clip("Engine", 4)));
        var tumbler = Put<Tumbler>(SceneKit.Ui("Tumblers", scene.transform), t => t.ItemsGamePlay = itemsGamePlay);
        Tumblers = new Button[4];
        scene.tP = new UITweener[4];
        for (int i = 0; i < 4; i++)
        {
            Tumblers[i] = HudButton("Switch " + (i + 1), tumbler.transform, tumbler.Click);
            scene.tP[i] = Tween<TweenRotation>(Tumblers[i].gameObject);
        }
        var end = Canvas.GetComponent<EndGameNextButton>();
        Skip = HudButton(end.SkipBtn, scene.Cancel);
    }

    static Button HudButton(string name, Transform parent, UnityAction click) => HudButton(SceneKit.Ui(name, parent), click);

    static Button HudButton(GameObject go, UnityAction click) => Put<Button>(go, b =>
    {
        b.image = Put<Image>(go);
        if (click != null)
            b.onClick.AddListener(click);
    });

    static AudioSource Sound(GameObject go, AudioClip clip) => Put<AudioSource>(go, s => { s.clip = clip; s.playOnAwake = false; });

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);

    /// <summary>The announcer's clips: four per station, in AutoInformator.StatusInfo order.</summary>
    static AudioClip[] Announcements(string voice)
    {
        var clips = new List<AudioClip>();
        foreach (var station in Stations)
            for (var state = AutoInformator.StatusInfo.BeforeStation; state <= AutoInformator.StatusInfo.LastStation; state++)
                clips.Add(Clip(station.NameStation + " " + state + voice, 3));
        return clips.ToArray();
    }
}
