/*
 * Loads ride scenes and checks the camera modes, VR gaze buttons, generated track, Steam
 * achievements and audio settings. Ride makes a fresh player, chooses the train, runs the optional
 * earlier action and then calls Load, which waits for the player's train in the line's scene,
 * skips any opening cut-scene and runs two seconds. Tests steer with Play commands, lever settings
 * and gaze looks, advance time through EngineHost and assert on the scene's singletons and
 * components. Dispose only quits the player, so each test that wants no engine exceptions asserts
 * that itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Jobs R12-R16 on the ride scenes: views, generated track, achievements, music and sounds.</summary>
public class ViewsTests : IDisposable
{
    public void Dispose() => Player.Quit();

    /// <summary>
    /// Train.player is read anew on every access, so after a scene load Head is the new scene's
    /// train.
    /// </summary>
    static Train Head => Train.player;
    static float Speed => Head.trainController.speed;
    /// <summary>
    /// Returns the first object of the type found, or null when there is none.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Starts a fresh player, sets what an earlier start left and loads the line with the train.</summary>
    static string Ride(string train = "81-714.1", string line = "game1", Action earlier = null)
    {
        // The directory is returned so a test can restart the same profile, as the achievement
        // test does.
        string dir = Play.Fresh();
        Stats.SetGameTrain(train);
        // Runs after the fresh profile and train choice but before the load, so its saved values
        // are in place when the scene starts.
        earlier?.Invoke();
        Load(line);
        return dir;
    }

    static void Load(string line)
    {
        CustomLevelLoader.LoadLevel(line);
        // Head && uses Unity's object test, so a missing or destroyed train reads false; the load
        // must reach the named scene within 5 seconds.
        Assert.True(EngineHost.RunUntil(() => Head && Head.gameObject.scene.name == line, 5));
        // The opening cut-scene, where there is one, holds the train until it is skipped.
        EngineHost.FindAll<UnityEngine.UI.Button>(false).FirstOrDefault(b => b.name == "Skip")?.onClick.Invoke();
        EngineHost.Run(2);
    }

    /// <summary>
    /// Fails the test unless the condition turns true within the given seconds.
    /// </summary>
    static void Run(Func<bool> until, float seconds) => Assert.True(EngineHost.RunUntil(until, seconds));

    /// <summary>Turns the VR head toward a gaze button for the given seconds.</summary>
    static void Look(Component target, float seconds)
    {
        Play.Command("look " + target.name);
        EngineHost.Run(seconds);
    }

    [Fact]
    public void TheModeButtonsSwitchTheCameraSetsAndTheSpeedGazeDrivesTheTrain()
    {
        Ride();
        var sets = Find<VRTrainItem>();
        var settings = Find<SoundSettings>().gameObject;
        // Invokes the button's handler directly instead of clicking it.
        RideScene.VRButton.onClick.Invoke();
        Assert.Equal(VRModes.State.VR, VRModes.state);
        Assert.True(sets.VRCam.All(c => c.activeSelf));
        // One assert over the OR: the standard camera, the settings or the touch look being on
        // fails it.
        Assert.False(sets.StandartCam.activeSelf || settings.activeSelf || sets.TouchSystemFPS.enabled);
        var speed = Find<VRSpeed>();
        Look(speed, 2.5f);
        // Looking 2.5 seconds at the speed button acts on it and hides it, and after five more
        // seconds the train has passed speed 2.
        Assert.False(speed.gameObject.activeSelf);
        EngineHost.Run(5);
        Assert.True(Speed > 2);

        RideScene.PanoramaButton.onClick.Invoke();
        Assert.True(sets.PanoramCam.activeSelf && settings.activeSelf);
        Assert.False(sets.VRCam[0].activeSelf || sets.StandartCam.activeSelf);
        RideScene.StandartButton.onClick.Invoke();
        Assert.True(sets.StandartCam.activeSelf && sets.TouchSystemFPS.enabled);
        var view = sets.StandartCam.transform.localRotation;
        Play.Command("mouse 10 0");
        // The mouse command of 10 must turn the standard camera by 30 degrees, compared to one
        // decimal place.
        Assert.Equal(30, Quaternion.Angle(view, sets.StandartCam.transform.localRotation), 1);
        Assert.False(sets.PanoramCam.activeSelf);
        Assert.Equal(VRModes.State.Standart, VRModes.state);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(0, VRModes.State.VR)]
    [InlineData(1, VRModes.State.Standart)]
    [InlineData(2, VRModes.State.Panorama)]
    [InlineData(3, VRModes.State.Standart)]
    public void TheSavedModeChoosesTheCameraSetOfTheRide(int mode, VRModes.State state)
    {
        // F76 (prefab 6) has no cab light for VRModes to switch on.
        Ride("F76", earlier: () => Stats.SetModeGame(mode));
        var sets = Find<VRTrainItem>();
        Assert.Equal(state, VRModes.state);
        Assert.Equal(state == VRModes.State.VR, sets.VRCam[0].activeSelf);
        Assert.Equal(state == VRModes.State.Standart, sets.StandartCam.activeSelf);
        Assert.Equal(state == VRModes.State.Panorama, sets.PanoramCam.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(1.5f, false)]
    [InlineData(3f, true)]
    public void AGazeButtonActsOnlyWhenLookedAtLongEnoughInPlay(float seconds, bool paused)
    {
        Ride();
        RideScene.VRButton.onClick.Invoke();
        if (paused)
            EngineHost.Tap(KeyCode.Escape);
        var speed = Find<VRSpeed>();
        Look(speed, seconds);
        // Turns the head back ahead so the gaze ends before the final check.
        Play.Command("look 0 0");
        EngineHost.Run(1);
        Assert.True(speed.gameObject.activeSelf);
        Assert.False(UISpeedLeveler.VRSpeedMode);
    }

    [Fact]
    public void AGazeThatSlidesOntoAnotherButtonActsOnTheOneItStartedOn()
    {
        Ride();
        RideScene.VRButton.onClick.Invoke();
        // One second on the horn, then 1.5 on the light: the horn's gaze began first and acts, and
        // the light logs nothing.
        Look(Play.Find<VRHorn>("Gaze horn"), 1);
        Look(Play.Find<VRLight>("Gaze light"), 1.5f);
        Assert.True(Horn.Instance.hornSource.isPlaying);
        Assert.DoesNotContain("Analytics: ControlLight", EngineHost.Logs);
    }

    [Fact]
    public void TheDoorsGazeButtonShowsAtAStopAndOpensTheDoors()
    {
        Ride();
        RideScene.VRButton.onClick.Invoke();
        var doors = Find<VRDoors>();
        EngineHost.Frame();
        Assert.False(doors.gameObject.activeSelf);
        Play.Levers(1, 0);
        // Accelerates past 9.5, then eases off until the head's z plus twice its speed reaches 90
        // past the first station's z, and only then brakes.
        Run(() => Speed > 9.5f, 30);
        Play.Levers(0.3f, 0);
        Run(() => Head.transform.position.z + 2 * Speed >= RideScene.StationZ(0) + 90, 60);
        Play.Levers(0, 1);
        Run(() => doors.gameObject.activeSelf, 20);
        Look(doors, 2.5f);
        // Once the doors gaze acts, the main buttons hide, the station buttons show and the
        // collider is off until the doors are open, when it comes back.
        Assert.False(doors.VRMain.activeSelf);
        Assert.True(doors.VRStation.activeSelf);
        Assert.False(doors.GetComponent<BoxCollider>().enabled);
        EngineHost.Run(5);
        Assert.True(DoorsController.Instance.isOpenDoors());
        Assert.True(doors.GetComponent<BoxCollider>().enabled && doors.TutorOut.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ANotchTrainDrivenByGazeStopsAtEachStationAndTheLastOneOffersToGoOnOrToTheDepot(bool depot)
    {
        // Clears needTutor before the load so the ride starts without the tutorial.
        Ride("81-722", "game0", () => Stats.needTutor = false);
        RideScene.VRButton.onClick.Invoke();
        var doors = Find<VRDoors>();
        var end = Play.Find<VREndWindow>("VR end");
        // A glance: the head turns to the gaze button for its two seconds, then back ahead.
        void Glance(Component target) { Look(target, 2.5f); Play.Command("look 0 0"); EngineHost.Run(0.5f); }
        Glance(Find<VRSpeed>());
        Run(() => doors.gameObject.activeSelf, 60);
        Assert.Same(RideScene.Stations[0], Head.currentStation);
        Glance(doors);
        // The collider coming back marks the doors as open, before the next glance closes them for
        // the run to the second station.
        Run(() => doors.GetComponent<BoxCollider>().enabled, 6);
        Glance(doors);
        Run(() => doors.gameObject.activeSelf && Head.currentStation == RideScene.Stations[1], 90);
        // No ticket was given on the gaze-driven run between the two stations.
        Assert.Equal(0, GameController.Instance.tickets);
        Glance(doors);
        var window = doors.EndWindow;
        Assert.True(window.activeSelf);
        Assert.False(DoorsController.Instance.isOpenDoors());
        // The end window shows the count of passengers carried.
        Assert.Equal(GameController.Instance.passangersTransfered.ToString(), end.Passangers.text);
        Look(Play.Find<VRCabine>(depot ? "Gaze depot" : "Gaze continue"), 2.5f);
        // Depot must reach the menu scene within 5 seconds; continue must close the window and
        // open the doors again.
        if (depot)
            Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        else
        {
            Assert.False(window.activeSelf);
            Run(() => DoorsController.Instance.isOpenDoors(), 5);
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheGeneratedTrackLaysAndRecyclesItsBlocksAsTheTrainRuns()
    {
        Ride(line: "game");
        var way = WayController.Instance;
        var laid = new List<TileBlock>(way.CurrentBlock);
        // The starting straights are laid in their pool's order.
        Assert.Equal(new[] { 0, 1, 2, 3 }, laid.Select(b => b.transform.GetSiblingIndex()));
        var engine = Find<TrainEngine>();
        // The player's throttle (brake off, A; W for 0.3 s: about 35 km/h on the line) drives the
        // track's train too.
        foreach (var line in new[] { "hold A", "wait 1", "release A", "hold W", "wait 0.3", "release W" }) Play.Command(line);
        var end = way.EndBuild.position;
        // Runs 3600 frames; whenever the track's build end moves, a block was just laid, so the
        // newest block is recorded.
        for (int i = 0; i < 60 * 60; i++)
        {
            EngineHost.Frame();
            if (way.EndBuild.position != end)
                laid.Add(way.CurrentBlock.Last());
            end = way.EndBuild.position;
        }
        // After all that running the track still holds exactly 4 blocks, so blocks are recycled
        // rather than added.
        Assert.Equal(4, way.CurrentBlock.Count);
        Assert.True(engine.transform.position.z > 400);
        // Compares the first letter of the ItemType names of the first 15 blocks laid against a
        // fixed sequence.
        Assert.Equal("LLLLSLLTLSLTLLS", string.Concat(laid.Take(15).Select(b => b.ItemType.ToString()[0])));
        var stations = laid.Where(b => b.ItemType == TileBlock.TypeBlock.Station).Take(3);
        // The first three stations laid alternate between StationBlock[0], StationBlock[1] and
        // StationBlock[0].
        Assert.Equal(new[] { way.StationBlock[0], way.StationBlock[1], way.StationBlock[0] }, stations);
        // Each Turn block adds 10 degrees to the build end's yaw: three turns would give 30,
        // within 0.1.
        Assert.Equal(10 * laid.Count(b => b.ItemType == TileBlock.TypeBlock.Turn), way.EndBuild.eulerAngles.y, 0.1f);
        // Every block on the track is within 200 units of the engine.
        Assert.All(way.CurrentBlock, b => Assert.True(Vector3.Distance(b.transform.position, engine.transform.position) < 200));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnOverSpeedTicketReachesSteamAsAchievementProgress()
    {
        Ride();
        Play.Levers(1, 0);
        // Full lever until the first ticket, which must arrive within 30 seconds.
        Run(() => GameController.Instance.tickets == 1, 30);
        SteamUserStats.GetAchievement("infractor", out bool infractor);
        SteamUserStats.GetAchievement("anarchist", out bool anarchist);
        // One ticket unlocks infractor, leaves anarchist locked and sets fines_count to 1.
        SteamUserStats.GetStat("fines_count", out int fines);
        Assert.True(infractor);
        Assert.False(anarchist);
        Assert.Equal(1, fines);
        // Steam shows the player the achievement just unlocked.
        Assert.Contains("Steam: achievement unlocked: infractor", EngineHost.Logs);
    }

    [Fact]
    public void SavedAchievementProgressIsSentToSteamOncePerProfile()
    {
        // Progress of 3 saved before the first load is sent to Steam, unlocking young_explorer
        // with 3 stations counted.
        string dir = Ride(earlier: () => PlayerPrefsHelper.SetInt("young_explorer_progress", 3));
        SteamUserStats.GetAchievement("young_explorer", out bool unlocked);
        SteamUserStats.GetStat("1st_line_stations_count", out int visited);
        Assert.True(unlocked);
        Assert.Equal(3, visited);
        // A second load of the same profile must leave the achievement reading locked.
        Play.Restart(dir);
        Load("game1");
        SteamUserStats.GetAchievement("young_explorer", out unlocked);
        Assert.False(unlocked);
    }

    [Fact]
    public void MusicAndSoundsFollowTheSettingsAndPauseWithTheGame()
    {
        // From the menu into a ride, as a player past the first start (which offers the tutorial) goes.
        Play.Restart(Play.Fresh());
        // Each line runs as a Play command, in order: through the train and map choice into
        // standard mode, skip the cut-scene, set music 0.5 and sound 0.4, then hold W for 3
        // seconds.
        foreach (var line in new[] { "click PlayBtn", "wait 3", "click NextBtn", "click NextBtnMap", "click ModeStandard", "wait 3", "click Skip", "set Music 0.5", "set Sound 0.4", "hold W", "wait 3" })
            Play.Command(line);
        var music = MusicPlayer.Instance.current_track.GetComponent<AudioSource>();
        var ambience = Find<CustomAudioSource>().GetComponent<AudioSource>();
        var train = Head.GetComponents<AudioSource>();
        // The train's first source follows speed: at a speed ratio of 0.1 its volume is 3 * 0.1 *
        // 0.4 = 0.12, within 0.01.
        float ratio = Speed / Head.trainController.maxSpeed;
        Assert.Equal(0.5f, music.volume);
        Assert.Equal(0.4f, ambience.volume);
        Assert.Equal(3 * ratio * 0.4f, train[0].volume, 0.01f);
        Assert.True(music.isPlaying && ambience.isPlaying && train.All(s => s.isPlaying && !s.mute));
        // The special music, come with the player from the menu, plays in the ride, stops with a
        // pause and plays on resuming.
        var special = NYMusic.Instance.GetComponent<AudioSource>();
        Assert.True(special.isPlaying);
        // The first Escape pauses: ambience and special music stop and the train sources mute; the
        // second resumes them all.
        Play.Command("Escape");
        Play.Command("wait 1");
        Assert.False(ambience.isPlaying || special.isPlaying);
        Assert.True(train.All(s => s.mute));
        Play.Command("Escape");
        Play.Command("wait 1");
        Assert.True(ambience.isPlaying && special.isPlaying);
        Assert.Equal(0.5f, special.volume);
        Assert.True(train.All(s => !s.mute));
        // Back in the menu it stops (MenuController.Start, on the menu's first frame).
        EngineHost.Tap(KeyCode.Escape);
        Play.Click("Menu");
        Run(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "menu", 5);
        // One frame in the menu is enough for the special music to stop.
        EngineHost.Frame();
        Assert.False(special.isPlaying);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MusicOffFadesTheTrackOutAndOnBringsItBackWhereItWas()
    {
        Ride();
        var track = MusicPlayer.Instance.current_track;
        var music = track.GetComponent<AudioSource>();
        // The playback position is kept so the check after music comes back can compare against
        // it.
        float time = music.time;
        Play.Command("set Music 0");
        EngineHost.Run(2);
        Assert.False(UserSettings.MusicEnabled);
        Assert.Equal(0, music.volume);
        Assert.True(track.Wait);
        Play.Command("set Music 0.8");
        Assert.Equal(0.8f, music.volume);
        // Music returns where the fade-out ended: the saved time plus the track's FadeTime, within
        // 0.01.
        Assert.Equal(time + track.FadeTime, music.time, 0.01f);
        // A minute later the player has moved on to another track, the one whose clip is "Ride 2".
        EngineHost.Run(60);
        Assert.NotSame(track, MusicPlayer.Instance.current_track);
        Assert.Equal("Ride 2", MusicPlayer.Instance.current_track.Clip.name);
    }

    [Fact]
    public void SoundOffSilencesTheAmbienceTheTrainAndTheShortSounds()
    {
        Ride();
        Play.Command("set Sound 0");
        EngineHost.Run(1);
        Assert.False(UserSettings.SoundEnabled);
        // Sound off disables the ambience source, mutes every train source and keeps a horn played
        // through SoundPlayer from sounding.
        Assert.False(Find<CustomAudioSource>().GetComponent<AudioSource>().enabled);
        Assert.True(Head.GetComponents<AudioSource>().All(s => s.mute));
        SoundPlayer.Instance.Play("horn");
        Assert.DoesNotContain(SoundPlayer.Instance.GetComponents<AudioSource>(), s => s.isPlaying);
    }
}
