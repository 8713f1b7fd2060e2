/*
 * Plays the running game through EngineHost and checks the cab, the crash, the end of a ride, the
 * opening cut-scene and the tutorial. Each test starts a profile and a line through Ride or
 * StartTheTutorial. It then presses keys, clicks UI buttons and advances engine time, and asserts
 * on scene objects and Stats. DriveOnPastTheEndOfTheLine, ToTheExam and StopShort chain the steps
 * that several tests share; ToTheExam and StopShort expect the tutorial line to be running
 * already. Most tests end by asserting that EngineHost recorded no exceptions, and Dispose calls
 * Player.Quit after every test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs R7-R11: the cab's equipment, the crash, the end of a ride, the opening cut-scene and the tutorial line.</summary>
public class CabTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test and disposes it afterwards, so Player.Quit runs
    /// after every test, whether it passed or failed.
    /// </summary>
    public void Dispose() => Player.Quit();

    /// <summary>
    /// Train.player is read at each use instead of being stored, so after a restart or reload these
    /// shortcuts follow the new train.
    /// </summary>
    static Train Head => Train.player;
    static float Z => Head.transform.position.z;
    static float Speed => Head.trainController.speed;

    /// <summary>Starts a fresh player, sets what earlier play left, loads the line and waits for the train.</summary>
    static void Ride(string line = "game1", Action earlier = null)
    {
        Play.Fresh();
        Stats.SetGameTrain("81-714.1");
        RideTests.MissionsDone();
        // The earlier callback runs after the defaults, so it can override them (the light-switch
        // theory replaces "81-714.1"). It runs before LoadLevel, so its settings are in place when
        // the line loads.
        earlier?.Invoke();
        CustomLevelLoader.LoadLevel(line);
        // The scene-name check ends the wait only once the player train belongs to the line just
        // loaded.
        Run(() => Head && Head.gameObject.scene.name == line, 5);
    }

    /// <summary>
    /// RunUntil reports whether until became true within the given engine seconds, and a false
    /// result fails the test. The default limit is 120 s.
    /// </summary>
    static void Run(Func<bool> until, float seconds = 120) => Assert.True(EngineHost.RunUntil(until, seconds));

    /// <summary>A fresh profile is offered the tutorial; these rides are those of a player past it.</summary>
    static void TutorialDone() => Stats.needTutor = false;

    /// <summary>
    /// Calls the Button's listeners directly, just as the onClick.Invoke calls elsewhere in this
    /// class do.
    /// </summary>
    static void Click(GameObject button) => button.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void CabKeysAndButtonsSoundTheHornSwitchTheLightsAnnounceAndChangeCameras()
    {
        Ride();
        RideScene.Skip.onClick.Invoke();
        var horn = Horn.Instance.hornSource;
        EngineHost.KeyDown(KeyCode.H);
        // While H is held, the horn plays at the user's SoundVolume. After release, 1.6 s is
        // enough for its volume to reach 0.
        EngineHost.Run(1);
        Assert.True(horn.isPlaying);
        Assert.Equal(UserSettings.SoundVolume, horn.volume);
        EngineHost.KeyUp(KeyCode.H);
        EngineHost.Run(1.6f);
        Assert.Equal(0, horn.volume);

        var cab = Head.GetComponentInChildren<CabineInside>();
        // Skipping the cut-scene turns the cab light on, so L turns it off and the LightCabine
        // button turns it back on. K and LightExterior toggle the head lamps the same way.
        EngineHost.Tap(KeyCode.L);
        Assert.False(cab.LightIndicator[0].activeSelf);
        RideScene.LightCabine.onClick.Invoke();
        Assert.True(cab.LightIndicator[0].activeSelf);
        EngineHost.Tap(KeyCode.K);
        Assert.All(cab.HeadLamps, lamp => Assert.True(lamp.activeSelf));
        RideScene.LightExterior.onClick.Invoke();
        Assert.All(cab.HeadLamps, lamp => Assert.False(lamp.activeSelf));

        EngineHost.Tap(KeyCode.I);
        Assert.True(AutoInformator.Instance.source.isPlaying);
        Assert.Equal("Station 1 BeforeStation", AutoInformator.Instance.source.clip.name);

        var cameras = Head.GetComponent<ChangeCameraManager>().cameraList;
        // Alpha3 shows only the third of the four cameras in cameraList. The CameraSwitch button
        // works on the seven CamObjects instead and leaves only the second of them shown.
        EngineHost.Tap(KeyCode.Alpha3);
        Assert.Equal(new[] { false, false, true, false }, cameras.Select(c => c.activeSelf));
        RideScene.CameraSwitch.onClick.Invoke();
        Assert.Equal(new[] { false, true, false, false, false, false, false }, Head.trainUserController.CamObjects.Select(c => c.activeSelf));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData("F76", "male", false)]
    [InlineData("81-714.1", "female", true)]
    public void TheLightSwitchesAreHiddenOnTrainsWithoutThemAndTheAnnouncerSpeaksInTheChosenVoice(string train, string voice, bool lights)
    {
        Ride("game1", () => { Stats.SetGameTrain(train); Stats.SetInformatorVoice(voice); });
        RideScene.Skip.onClick.Invoke();
        EngineHost.Run(0.5f);
        // The expected value is true only when both light buttons show their image. For the F76 at
        // least one image is hidden, and the cab indicator stays off even after the skip.
        Assert.Equal(lights, RideScene.LightCabine.image.enabled && RideScene.LightExterior.image.enabled);
        Assert.Equal(lights, Head.GetComponentInChildren<CabineInside>().LightIndicator[0].activeSelf);
        RideScene.Informator.onClick.Invoke();
        // The female voice plays the clip named with " (female)" added; the male voice plays the
        // plain "Station 1 BeforeStation".
        Assert.Equal("Station 1 BeforeStation" + (voice == "female" ? " (female)" : ""), AutoInformator.Instance.source.clip.name);
    }

    [Theory]
    [InlineData(1.5f, false)]
    [InlineData(4, true)]
    public void AnAnnouncementRecordedAtAStationIsPlayedIfLongerThanTwoSecondsAndHurriesThePassangers(float seconds, bool played)
    {
        Ride();
        RideScene.Skip.onClick.Invoke();
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.U);
        // The wait ends once the doors stand open at the first station, and U is tapped once more
        // before the recording.
        Run(() => DoorsController.Instance.isOpenDoors());
        EngineHost.Tap(KeyCode.U);
        EngineHost.Run(1.1f);
        // The two Record presses frame a recording `seconds` long. A 1.5 s recording is not
        // played, while a 4 s recording is.
        RideScene.Record.onClick.Invoke();
        EngineHost.Run(seconds);
        RideScene.Record.onClick.Invoke();
        var voice = VoiceManager.Instance.voice;
        Assert.Equal(played, voice.isPlaying);
        EngineHost.Run(0.6f);
        var walkers = UnityEngine.Object.FindObjectsOfType<PassangerPanic>().Select(p => p.GetComponent<ThirdPersonCharacter>()).ToList();
        // 0.6 s after a played recording, at least one panicking passenger walks with a speed
        // multiplier above 1.19.
        Assert.Equal(played, walkers.Any(w => w.moveSpeedMultiplier > 1.19f));
        // After the recording's length plus 1.5 s, the voice has stopped and every walker is back
        // to a multiplier of 1, within 0.01.
        EngineHost.Run(seconds + 1.5f);
        Assert.False(voice.isPlaying);
        Assert.All(walkers, w => Assert.Equal(1, w.moveSpeedMultiplier, 0.01f));
        RideScene.TestMicrophone.onClick.Invoke();
        EngineHost.Run(5.1f);
        // The microphone test leaves temp.wav in persistentDataPath, and its expected length works
        // out to 44 + 200000 = 200044 bytes.
        Assert.Equal(44 + 10 * 10000 * 2, new System.IO.FileInfo(System.IO.Path.Combine(Application.persistentDataPath, "temp.wav")).Length);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheFourCabSwitchesStartTheTrainAndTheCutSceneEnds()
    {
        Ride();
        var engine = Managers<EnableEngine>().item;
        var panel = RideScene.Informator.transform.parent.gameObject;
        // The control panel is the parent of the Informator button; it stays hidden until the
        // fourth switch.
        Assert.False(panel.activeSelf);
        Assert.True(RideScene.Skip.gameObject.activeSelf);
        RideScene.Tumblers[0].onClick.Invoke();
        EngineHost.Run(0.5f);
        // The first switch starts the engine, and half a second later its pitch lies between 0.1
        // and 0.5.
        Assert.InRange(engine.pitch, 0.1f, 0.5f);
        RideScene.Tumblers[1].onClick.Invoke();
        Assert.True(Head.GetComponentInChildren<CabineInside>().LightIndicator[0].activeSelf);
        RideScene.Tumblers[2].onClick.Invoke();
        Assert.False(panel.activeSelf);
        // Play.Levers takes power first and brake second, as the rides below show. With only three
        // switches on, full power leaves the train standing.
        Play.Levers(1, 0);
        EngineHost.Run(1);
        Assert.Equal(0, Speed);
        Play.Levers(0, 1);
        // The levers return to full brake before the fourth switch. That switch shows the panel,
        // hides Skip and lets the train move.
        RideScene.Tumblers[3].onClick.Invoke();
        Assert.True(panel.activeSelf);
        Assert.False(RideScene.Skip.gameObject.activeSelf);
        Assert.True(GameController.Instance.moveTrain && Head.canMove);
        EngineHost.Run(3);
        // Three seconds later the engine pitch has reached 1, and the cut-scene shows its first
        // camera.
        Assert.Equal(1, engine.pitch, 0.01f);
        Assert.True(StartCutScene.Instance.CamsCut[0].activeSelf);
        EngineHost.Run(6);
        // Six seconds later the cut-scene object has been destroyed, which Unity's bool conversion
        // reports as false.
        Assert.False(StartCutScene.Instance);
        Play.Levers(1, 0);
        Run(() => Speed > 1, 10);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SkippingTheCutSceneStartsTheTrainAtOnce()
    {
        Ride();
        var cutScene = StartCutScene.Instance;
        var panel = RideScene.Informator.transform.parent.gameObject;
        RideScene.Skip.onClick.Invoke();
        // One frame after Skip, the cut-scene is gone and the panel and cab light are on, as after
        // all four switches. The engine pitch, however, is still at most 0.1.
        EngineHost.Frame();
        Assert.False(cutScene);
        Assert.True(panel.activeSelf);
        Assert.False(RideScene.Skip.gameObject.activeSelf);
        Assert.True(Head.GetComponentInChildren<CabineInside>().LightIndicator[0].activeSelf);
        Assert.InRange(Managers<EnableEngine>().item.pitch, 0, 0.1f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheCutSceneHoldsANotchTrainTooUntilItIsSkipped()
    {
        Ride("game1", () => { Stats.SetGameTrain("81-722"); Stats.SetTypeSpeed("GradSpeed"); });
        // Two W taps on the notch-controlled 81-722 leave it standing while the cut-scene runs.
        // After Skip, one more tap sets it moving.
        EngineHost.Tap(KeyCode.W);
        EngineHost.Tap(KeyCode.W);
        EngineHost.Run(3);
        Assert.Equal(0, Speed);
        Assert.True(StartCutScene.Instance);
        RideScene.Skip.onClick.Invoke();
        EngineHost.Tap(KeyCode.W);
        Run(() => Speed > 0.1f, 10);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ARideWithMoreFinesThanIncomeKeepsExperienceAndSilverFromGoingBelowZero()
    {
        Ride("game");
        RideScene.Skip.onClick.Invoke();
        // Full power up to 9.5, then 0.3 power with no stop, until the end-of-line window opens.
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        Run(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 300);
        Assert.Equal(1, GameController.Instance.tickets);
        int silver = Stats.Silver;
        RideScene.Finish.onClick.Invoke();
        // With 0 passengers and 1 ticket, the experience formula from the next test gives 8·0 −
        // 5·1 = −5. The silver share max(0, 0 − 5) is 0, so experience stays at 0 and silver is
        // unchanged.
        Assert.Equal((1, 0, 1), (Stats.Trips, Stats.Passangers, Stats.Tickets));
        Assert.Equal((0, 0, silver), (Stats.Exp, Stats.Level, Stats.Silver));
        // Escape held on the end screen leaves for the menu once.
        Play.Command("hold Escape");
        Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        Assert.Single(EngineHost.Logs, l => l.EndsWith("ButtonClick MenuBtn"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FinishingARideCountsItInTheProfileAndPaysExperienceSilverAndLevelUpGold()
    {
        Ride("game", () => { Stats.Exp = 1000; Stats.Level = 4; });
        RideScene.Skip.onClick.Invoke();
        EngineHost.Run(1.5f);
        // After one tap on U, the train reaches the end of the line within 400 s without any lever
        // being moved.
        EngineHost.Tap(KeyCode.U);
        Run(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 400);
        var game = GameController.Instance;
        int passangers = game.passangersTransfered, tickets = game.tickets, gold = Stats.Gold;
        Assert.True(passangers > 4);
        RideScene.Finish.onClick.Invoke();
        Assert.Equal((1, passangers, tickets), (Stats.Trips, Stats.Passangers, Stats.Tickets));
        // Experience is 8 per passenger minus 5 per ticket. For example, 10 passengers and 1
        // ticket give 1000 + 80 − 5 = 1075, which lifts the profile from level 4 to level 5.
        Assert.Equal(1000 + 8 * passangers - 5 * tickets, Stats.Exp);
        Assert.Equal(5, Stats.Level);
        Assert.True(UICoinCounter.Instance.ScoresWindow.activeSelf);
        EngineHost.Run(2);
        // Two seconds later, silver equals max(0, passengers − 5·tickets) + 90, so 10 and 1 give 5
        // + 90 = 95. The level-up adds 10 gold.
        Assert.Equal(Math.Max(0, passangers - 5 * tickets) + 90, Stats.Silver);
        Assert.Equal(gold + 10, Stats.Gold);
        // The first of BtnsWin leads back to the menu.
        Click(UICoinCounter.Instance.BtnsWin[0]);
        Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WithNoVideoReadyTheEndOfARideHidesTheRewardButtonAndPaysNoDouble()
    {
        Ride("game");
        RideScene.Skip.onClick.Invoke();
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.U);
        Run(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 400);
        var game = GameController.Instance;
        // This is the silver share of the ride, and the test needs it to be positive so that a
        // doubled payment would be visible.
        int earned = game.passangersTransfered - 5 * game.tickets;
        Assert.True(earned > 0);
        RideScene.Finish.onClick.Invoke();
        int silver = Stats.Silver;
        EngineHost.Run(3);
        var reward = UICoinCounter.Instance.reward;
        // With no video ready, the reward object is hidden, its button is disabled and its coin
        // text is empty.
        Assert.Equal((false, false, ""), (reward.gameObject.activeSelf, reward.GetComponent<Button>().enabled, reward.coins.text));
        // Silver stays as it was right after Finish, and the label shows the single share, not a
        // doubled one.
        Assert.Equal((silver, earned.ToString()), (Stats.Silver, UICoinCounter.Instance.Silver.text));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ThePauseWindowShowsTheMoneyHeldEachTimeItOpens()
    {
        Ride("game1", () => { Stats.Gold = 7; Stats.Silver = 120; });
        RideScene.Skip.onClick.Invoke();
        var money = RideScene.Resume.transform.parent.GetComponent<MoneyPause>();
        EngineHost.Tap(KeyCode.Escape);
        // The pause window's labels show the 7 gold and 120 silver that were set before the line
        // loaded.
        Assert.Equal(("7", "120"), (money.Gold.text, money.Silver.text));
        RideScene.Resume.onClick.Invoke();
        // A good stop at the first station pays 50 silver.
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        // Braking starts once the position plus two seconds of travel at the current speed reaches
        // 86 m past the first station's z.
        Run(() => Z + 2 * Speed >= RideScene.StationZ(0) + 86);
        Play.Levers(0, 1);
        Run(() => Speed == 0);
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.O);
        // The good stop raises silver from 120 to 170, and reopening the pause window shows 170,
        // so the labels are refreshed on each opening.
        Assert.Equal(170, Stats.Silver);
        EngineHost.Tap(KeyCode.Escape);
        Assert.Equal(("7", "170"), (money.Gold.text, money.Silver.text));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Drives at about 35 km/h past the stations, chooses to go on at the end of the line, then on past the depot.</summary>
    static CrashTrain DriveOnPastTheEndOfTheLine()
    {
        RideScene.Skip.onClick.Invoke();
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        Run(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 300);
        Play.Command("Escape"); // no pause behind the end of the line's window
        // Continue goes on past the end of the line instead of finishing the ride.
        RideScene.Continue.onClick.Invoke();
        // The crash tests read their particles and sound from this CrashTrain.
        return UnityEngine.Object.FindObjectOfType<CrashTrain>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ACrashAtTheDeadEndStartsTheRescueGameWonOnlyByDrivingBackToTheDepotIn180Seconds(bool drive)
    {
        Ride("game", TutorialDone);
        var crash = DriveOnPastTheEndOfTheLine();
        // The crash sound starts within 150 s. A fast hit raises the dust cloud and no flame, and
        // the camera button is hidden.
        Run(() => crash.crashSound.isPlaying, 150);
        Assert.True(crash.cloudParticle.activeSelf && !crash.flameParticle.activeSelf);
        Assert.False(CameraButton.Instance.Button.activeSelf);
        var countdown = UnityEngine.Object.FindObjectOfType<MiniGameCrashController>().view;
        EngineHost.Run(2.5f);
        Assert.True(crash.smallSmokeParticle.activeSelf);
        // Once the countdown shows, the train stands at the dead end facing back, its brakes on.
        EngineHost.Run(1);
        // About 3.5 s after the crash sound, the countdown shows 177 of its 180 seconds.
        Assert.Equal("00:02:57", countdown.GetComponentInChildren<Text>().text);
        Assert.False(crash.smallSmokeParticle.activeSelf);
        Assert.Equal(180, Head.transform.eulerAngles.y, 0.01f);
        if (drive)
        {
            // Brake released (A), throttle to 0.4 (W): back 400 m to the depot, under the limit.
            EngineHost.KeyDown(KeyCode.A);
            EngineHost.Run(1);
            EngineHost.KeyUp(KeyCode.A);
            EngineHost.KeyDown(KeyCode.W);
            EngineHost.Run(0.4f);
            EngineHost.KeyUp(KeyCode.W);
            // The countdown hides once the train is back, and the train then stands within 5 m
            // beyond the depot point's z.
            Run(() => !countdown.gameObject.activeSelf, 175);
            float depot = GameController.Instance.depoPoint[0].position.z;
            Assert.InRange(Z, depot, depot + 5);
        }
        else
        {
            // Standing still is not fined while the countdown runs; its end opens the fail window.
            EngineHost.Run(175);
            Assert.False(UICoinCounter.Instance.FailWindow.activeSelf);
            Run(() => UICoinCounter.Instance.FailWindow.activeSelf, 10);
            Assert.Equal(0, FailContainer.Instance.WrongStop);
        }
        Assert.False(countdown.gameObject.activeSelf);
        // The crash cause is shown only on the failed rescue, and the savior achievement is
        // granted only by driving back.
        Assert.Equal(!drive, FailContainer.Instance.CrashCause.activeSelf);
        Steamworks.SteamUserStats.GetAchievement(AchivData.savior.id, out bool saved);
        Assert.Equal(drive, saved);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACrashUpsetsAndPanicsTheRidersAboard()
    {
        Ride("game", TutorialDone);
        RideScene.Skip.onClick.Invoke();
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.U);
        Run(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 400);
        RideScene.Continue.onClick.Invoke();
        // After finishing at the end, the train waits until the autopilot stands at the depot
        // entry. Then U and full power drive it into the dead end.
        Run(() => AutopilotV1.Instance.publicState == AutopilotV1.State.onDepoEnter && Speed == 0);
        EngineHost.Tap(KeyCode.U);
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        Run(() => UnityEngine.Object.FindObjectOfType<CrashTrain>().crashSound.isPlaying);
        var riders = GameController.Instance.trains.SelectMany(t => t.passangersInTrain).ToList();
        Assert.NotEmpty(riders);
        float mood = MoodManager.Instance.MoodPercent;
        EngineHost.Run(3.5f);
        // Within 3.5 s of the crash sound, the mood drops by exactly 20 points, and no rider
        // aboard may sit.
        Assert.Equal(mood - 20, MoodManager.Instance.MoodPercent, 0.01f);
        Assert.All(riders, p => Assert.False(p.canSit));
    }

    [Fact]
    public void ASlowBumpAtTheDeadEndOnlyScattersDebris()
    {
        Ride("game", TutorialDone);
        var crash = DriveOnPastTheEndOfTheLine();
        // The z of the line's last point marks the dead end.
        var end = RideScene.Line.points[RideScene.Line.points.Count - 1].position.z;
        Run(() => Z > end - 40);
        // From 40 m before the end, braking at 0.6 down to under 3 lets the train roll into the
        // end slowly, with both levers released.
        Play.Levers(0, 0.6f);
        Run(() => Speed < 3);
        Play.Levers(0, 0);
        Run(() => crash.crashSound.isPlaying);
        EngineHost.Run(3.5f);
        // A slow hit shows only the debris particles, with no dust cloud and no rescue game.
        Assert.True(crash.trashParticle.activeSelf);
        Assert.False(crash.cloudParticle.activeSelf);
        Assert.False(MiniGameCrashController.isPlaing);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EscapeAndThePauseWindowPauseResumeRestartAndLeaveTheRide()
    {
        Ride();
        RideScene.Skip.onClick.Invoke();
        var pause = RideScene.Resume.transform.parent.gameObject;
        var hud = EndGameNextButton.Instance.GameCanvas;
        EngineHost.Tap(KeyCode.Escape);
        // Escape pauses the ride: the menu state becomes Pause, time stops, the pause window shows
        // and the game HUD hides. Resume undoes all four.
        Assert.Equal((NGameMenu.NGameMenuState.Pause, 0f, true, false), (NGameMenu.Instance.State, Time.timeScale, pause.activeSelf, hud.activeSelf));
        RideScene.Resume.onClick.Invoke();
        Assert.Equal((NGameMenu.NGameMenuState.Normal, 1f, false, true), (NGameMenu.Instance.State, Time.timeScale, pause.activeSelf, hud.activeSelf));
        // Two taps pause and then resume, so Escape toggles the pause.
        EngineHost.Tap(KeyCode.Escape);
        EngineHost.Tap(KeyCode.Escape);
        Assert.Equal((NGameMenu.NGameMenuState.Normal, 1f, false), (NGameMenu.Instance.State, Time.timeScale, pause.activeSelf));
        EngineHost.Tap(KeyCode.Escape);
        var game = GameController.Instance;
        Click(pause.transform.Find("Restart").gameObject);
        // Restart counts as done once a new GameController exists and the player train is in game1
        // again. Time scale must also be back to 1, even though the pause had set it to 0.
        Run(() => GameController.Instance != game && Head && Head.gameObject.scene.name == "game1", 5);
        Assert.Equal(1, Time.timeScale);
        EngineHost.Tap(KeyCode.Escape);
        // Menu is a sibling of Resume inside the pause window.
        Click(RideScene.Resume.transform.parent.Find("Menu").gameObject);
        Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Single throws if the tutorial holds no state of type T or holds more than one.
    /// </summary>
    static T Step<T>() where T : baseTutorial => TutorialController.Instance.states.OfType<T>().Single();

    /// <summary>A fresh profile's start: the menu offers the tutorial, which loads the tutorial line.</summary>
    static void StartTheTutorial()
    {
        Play.Fresh();
        // A frame passes after each click, so the first button's effect is applied before the
        // second button is searched for.
        foreach (var name in new[] { "PlayBtn", "TutorialBtn" })
        {
            EngineHost.FindAll<Button>(false).First(b => b.name == name).onClick.Invoke();
            EngineHost.Frame();
        }
        // The tutorial runs on its own line, game0.
        Run(() => Head && Head.gameObject.scene.name == "game0", 5);
        EngineHost.Run(1);
    }

    /// <summary>Does each of the tutorial's steps as it asks, up to the exam at the second station.</summary>
    static Tutorial10_Examen ToTheExam()
    {
        // The tutorial line shows no opening cut-scene, so the four switches are done by the
        // tutorial's own steps.
        Assert.False(StartCutScene.Instance.gameObject.activeSelf);
        Click(Step<Tutorial1_Start>().nextButton.gameObject);
        EngineHost.Run(1);
        foreach (var tumbler in RideScene.Tumblers)
            tumbler.onClick.Invoke();
        Run(() => RideScene.LightCabine.gameObject.activeInHierarchy, 10);
        RideScene.LightCabine.onClick.Invoke();
        RideScene.LightExterior.onClick.Invoke();
        Run(() => RideScene.HornButton.gameObject.activeInHierarchy, 1);
        RideScene.Informator.onClick.Invoke();
        RideScene.HornButton.onClick.Invoke();
        // The lever is moved before its hint comes up (0.5 s): the hint stays away.
        EngineHost.Run(0.2f);
        Play.Command("set StandartSpeed 0.4");
        Play.Levers(0.3f, 0);
        // The tutorial stops time (time scale 0) when it shows its next step, and each wait here
        // ends at such a stop.
        Run(() => Time.timeScale == 0, 11);
        Assert.False(Step<Tutorial5_HandleSlider>().enabled[0].activeSelf);
        EngineHost.Run(1.1f);
        Click(Step<Tutorial6_RouteLine>().nextButton.gameObject);
        Run(() => Time.timeScale == 0, 6);
        // One press for each of the seven CamObjects.
        for (int i = 0; i < 7; i++)
            RideScene.CameraSwitch.onClick.Invoke();
        Run(() => Time.timeScale == 0, 4);
        Click(Step<Tutorial8_Semaphores>().nextButton.gameObject);
        // At the first station the autopilot shows the stop, as the hint on the speed lever asks.
        var station = Step<Tutorial9_Station>();
        Run(() => station.tutorUI_1.activeSelf);
        Assert.True(Head.GetComponentInChildren<StopInStationTwoHandleTutorial>().speedTutorialCanvas.activeSelf);
        Click(station.tutorUI_1);
        Play.Command("click Autopilot"); // shown for the stop but disabled: a click does nothing
        // The tutorial's autopilot is still enabled after that click.
        Assert.True(AutopilotV1.Instance.enable);
        // Full brake brings the train to a stand at the first station; the next prompt follows
        // within 60 s.
        Play.Levers(0, 1);
        Run(() => station.tutorUI_2.activeSelf, 60);
        Click(station.tutorUI_2);
        var exam = Step<Tutorial10_Examen>();
        // The train leaves at 0.3 power until the exam prompt shows.
        Play.Levers(0.3f, 0);
        Run(() => exam.tutorUI.activeSelf);
        Click(exam.tutorUI);
        return exam;
    }

    /// <summary>Brakes to stand the given distance short of the second station's stop point.</summary>
    static void StopShort(float metres)
    {
        // The formula matches the pause test: metres = 4 starts braking at 86 m past the second
        // station's z, and metres = 25 starts it at 65 m.
        Run(() => Z + 2 * Speed >= RideScene.StationZ(1) + 90 - metres, 60);
        Play.Levers(0, 1);
        Run(() => Speed == 0, 30);
    }

    [Fact]
    public void TheTutorialAdvancesAsThePlayerDoesEachStepAndEndsBackInTheMenu()
    {
        StartTheTutorial();
        // A fresh profile still needs the tutorial and drives the 81-714.1.
        Assert.True(Stats.needTutor);
        Assert.Equal("81-714.1", Head.NameTrain);
        var exam = ToTheExam();
        // Stopping 4 m short counts as a good stop and wins the exam.
        StopShort(4);
        Run(() => exam.winUI.activeSelf, 5);
        Click(exam.winUI);
        Assert.True(exam.EndGameObject.activeSelf);
        EngineHost.Run(2);
        // Opening the doors after the win clears needTutor.
        RideScene.DoorsOpen.onClick.Invoke();
        Assert.False(Stats.needTutor);
        var end = exam.EndGameObject.GetComponent<TutorialGame>().TutorialContent[0];
        Assert.True(end.activeSelf);
        // A Depot click is refused with an ArgumentException at the tutorial's end.
        Assert.Throws<ArgumentException>(() => Play.Command("click Depot"));
        Click(end.transform.Find("Menu").gameObject);
        Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ABadStopInTheExamBringsTheTrainBackForAnotherTry(bool runPast)
    {
        StartTheTutorial();
        var exam = ToTheExam();
        if (!runPast)
            StopShort(25);
        Run(() => exam.looseUI.activeSelf, 60);
        Assert.False(exam.winUI.activeSelf);
        EngineHost.Run(1);
        // After the lost try, the train is put back 150 m before the second station's z, to within
        // 0.5 m.
        Assert.Equal(RideScene.StationZ(1) - 150, Z, 0.5f);
        // The stop pop-up shows only for a train that stopped short, and the game HUD stays up in
        // both cases.
        Assert.Equal((!runPast, true), (StationStopTrain_MiniGame.Instance.PopUpStop.activeSelf, EndGameNextButton.Instance.GameCanvas.activeSelf));
        Click(exam.looseUI);
        Assert.False(exam.looseUI.activeSelf);
        EngineHost.Tap(KeyCode.O);
        EngineHost.Run(3);
        // Tapping O here leaves the doors shut, even after 3 s.
        Assert.False(DoorsController.Instance.isOpenDoors());
        Play.Levers(0.3f, 0);
        Run(() => exam.tutorUI.activeSelf);
        Click(exam.tutorUI);
        // The second try, stopped 4 m short, wins as in the full tutorial.
        StopShort(4);
        Run(() => exam.winUI.activeSelf, 5);
        Click(exam.winUI);
        EngineHost.Run(2);
        RideScene.DoorsOpen.onClick.Invoke();
        EngineHost.Run(3);
        Assert.False(Stats.needTutor);
        Click(exam.EndGameObject.GetComponent<TutorialGame>().TutorialContent[0].transform.Find("Menu").gameObject);
        Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheHintAssistantPointsAtTheLeverToUseWhileTheTrainStands()
    {
        StartTheTutorial();
        var hint = Head.GetComponentInChildren<SpeedTwoHandleTutorial>();
        Run(() => hint.isActive, 6);
        // The assistant comes up between 4 and 5 s after the line loads, pointing at the brake
        // with a single marker.
        Assert.InRange(Time.timeSinceLevelLoad, 4, 5);
        Assert.True(hint.BreakTutorialCanvas.activeSelf);
        var marker = Assert.Single(hint.breakHudPoint.Cast<Transform>(), t => t.name.StartsWith("HintMarker"));
        // While the train still stands the shown hint is left as it is.
        EngineHost.Run(2);
        Assert.True(marker);
        // Releasing the brake moves the hint to the speed lever within one frame, again with a
        // single marker.
        Play.Levers(0, 0);
        EngineHost.Frame();
        Assert.Equal((false, true), (hint.BreakTutorialCanvas.activeSelf, hint.SpeedTutorialCanvas.activeSelf));
        Assert.Single(hint.speedHudPoint.Cast<Transform>(), t => t.name.StartsWith("HintMarker"));
        // Once power is applied and the train starts, the assistant turns off within 0.1 s.
        Play.Levers(0.5f, 0);
        EngineHost.Run(0.1f);
        Assert.False(hint.isActive || hint.SpeedTutorialCanvas.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Reads the component of type T from the RideScene.Managers object, for example the
    /// EnableEngine whose audio pitch the cut-scene tests check.
    /// </summary>
    static T Managers<T>() where T : Component => RideScene.Managers.GetComponent<T>();
}
