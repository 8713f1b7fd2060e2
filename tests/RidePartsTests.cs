/*
 * Rides a train started by RideTests.Ride and works the cab, the route bar, the station cameras
 * and the end of a ride with the mouse and the keys, as a player would. LookAt turns the
 * first-person view onto a control by converting the yaw and pitch difference into a mouse move.
 * Press and Release hold and let go of the left mouse button. Run fails the test if its condition
 * is not met in time. Dispose quits the player after each test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ride screens' parts placed by issue 17: the first-person cab, the route bar, the station cameras, the end of a ride.</summary>
public class RidePartsTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the instance after each test, so every test quits its player even when an
    /// assertion fails.
    /// </summary>
    public void Dispose() => Player.Quit();

    static Train Head => Train.player;

    /// <summary>
    /// The wait defaults to 120 seconds of game time.
    /// </summary>
    static void Run(Func<bool> until, float seconds = 120) => Assert.True(EngineHost.RunUntil(until, seconds));

    /// <summary>The mouse moved by (x, y) for a frame, as typed in the start.</summary>
    static void MoveMouse(float x, float y) => Play.Command(FormattableString.Invariant($"mouse {x} {y}"));

    /// <summary>Turns the cab view onto the control with the mouse (the view turns 3 degrees a unit).</summary>
    static void LookAt(Component control)
    {
        var view = Head.GetComponentInChildren<FPSController>().transform;
        // "to" points from the view to the control in the view parent's space, and "now" is the
        // current forward direction.
        Vector3 to = view.parent.InverseTransformPoint(control.transform.position) - view.localPosition, now = view.localRotation * Vector3.forward;
        // Yaw is 0 straight ahead and grows to the right. Pitch comes from the height of the
        // normalised vector.
        float Yaw(Vector3 v) => Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
        float Pitch(Vector3 v) => Mathf.Asin(v.normalized.y) * Mathf.Rad2Deg;
        // The difference is divided by 3 for the 3 degrees a unit. A control 30 degrees to the
        // right and level gives a mouse move of (10, 0).
        MoveMouse((Yaw(to) - Yaw(now)) / 3, (Pitch(to) - Pitch(now)) / 3);
    }

    static void Press() => Play.Command("hold Mouse0");

    static void Release() => Play.Command("release Mouse0");

    static string[] KeyHints(baseCabineControlls cab) => cab.keyboardTutorParent.GetComponentsInChildren<KeyTutorItem>().Select(k => k.tutorText).ToArray();

    [Fact]
    public void TheCabsCrosshairPicksTheControlLookedAtAndTheMouseButtonWorksIt()
    {
        RideTests.Ride("81-714.1");
        var cab = Head.GetComponentInChildren<baseCabineControlls>();
        var view = Head.GetComponentInChildren<FPSController>().transform;
        // The crosshair hides until a control is looked at.
        Assert.False(cab.aimImage.activeSelf);

        LookAt(Head.GetComponentInChildren<HornCabineButton>());
        Assert.True(cab.aimImage.activeSelf);
        Assert.Equal("Horn", cab.aimDescription.text);
        Assert.Equal(new[] { "H" }, KeyHints(cab));
        Press();
        Assert.True(Horn.Instance.hornSource.isPlaying);
        // The view holds still while the button works a control.
        var aimed = view.localRotation;
        MoveMouse(10, 0);
        Assert.Equal(aimed, view.localRotation);
        Release();
        // 1.6 seconds let the released horn fade down to 0.
        EngineHost.Run(1.6f);
        Assert.Equal(0, Horn.Instance.hornSource.volume);

        // Held, a lever follows the mouse: the brake off, the throttle half up.
        var levers = Head.GetComponentInChildren<TwoHandleControlls>();
        LookAt(levers.breakSlider);
        Press();
        // Holding the brake and moving the mouse down 50 units takes it fully off. Moving up 25
        // units on the throttle gives half.
        MoveMouse(0, -50);
        Release();
        Assert.Equal(0, levers.breakSlider.value);
        LookAt(levers.speedSlider);
        Assert.Equal("Throttle", cab.aimDescription.text);
        Assert.Equal(new[] { "W", "S" }, KeyHints(cab));
        Press();
        MoveMouse(0, 25);
        Release();
        Assert.Equal(0.5f, levers.speedSlider.value, 0.01f);
        EngineHost.Run(3);
        Assert.True(Head.trainController.speed > 0);

        // Looking up 20 units moves the view off every control, so the crosshair hides.
        MoveMouse(0, 20);
        Assert.False(cab.aimImage.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheCabsSwitchesFireTheirEventsByKeyOrMouse()
    {
        RideTests.Ride("81-722");
        EngineHost.Tap(KeyCode.Keypad3);
        // Keypad3 shows monitor screen 3 alone.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(i => Play.Find<Text>("Monitor screen " + i).gameObject.activeSelf));

        LookAt(Head.GetComponentsInChildren<EmptyButtonUI>().Single(b => b.buttonKey == KeyType.Condicioner));
        Press();
        Release();
        Assert.True(Play.Find<Transform>("Conditioner on").gameObject.activeSelf);
        // The radio plays only while the ride runs.
        EngineHost.Tap(KeyCode.X);
        var radio = Play.Find<AudioSource>("Radio on");
        Assert.True(radio.enabled && radio.isPlaying);
        // Escape leaves the running ride, and the radio source is disabled with it.
        EngineHost.Tap(KeyCode.Escape);
        Assert.False(radio.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheRouteBarMarksTheStopsAndSignalsAtTheirShareOfTheRouteAndFollowsTheTrain()
    {
        RideTests.Ride("81-714.1");
        EngineHost.Frame(); // the bar comes with the ride's start
        var bar = RideScene.RouteBar.routeLine;
        // The marks are the anchorMin.x of every child beside the handle, in child order.
        var marks = bar.handleRect.parent.Cast<Transform>().Where(t => t != bar.handleRect).Select(t => ((RectTransform)t).anchorMin.x).ToArray();
        // A mark stands where the route has run to its own point (points are 20 m apart).
        float length = RideScene.Line.points.Last().position.z;
        // Stops stand 100 past each station and signals 100 before the first four. Each is divided
        // by the route's length and compared in that order.
        var stops = RideScene.Stations.Select((s, i) => RideScene.StationZ(i) + 100);
        var signals = Enumerable.Range(0, 4).Select(i => RideScene.StationZ(i) - 100);
        Assert.Equal(stops.Concat(signals).Select(z => z / length), marks, new FloatEquality());

        EngineHost.KeyDown(KeyCode.A);
        EngineHost.KeyDown(KeyCode.W);
        EngineHost.Run(15);
        // After 15 seconds with A and W held, the bar must be within 0.05 of the train's share of
        // the route, and the handle must sit at the bar's value.
        Assert.InRange(bar.value, Head.transform.position.z / length - 0.05f, Head.transform.position.z / length + 0.05f);
        Assert.Equal(bar.value, bar.handleRect.anchorMin.x, 3);
        Assert.Empty(EngineHost.Exceptions);
    }

    class FloatEquality : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => Math.Abs(a - b) < 0.001f;
        /// <summary>
        /// Every float hashes to 0, so values close enough to be equal are never kept apart by
        /// their hash.
        /// </summary>
        public int GetHashCode(float f) => 0;
    }

    [Fact]
    public void AtAStationTheThirdCameraShowsThePlatformCamerasInTurnWithTheDoorsAtHand()
    {
        RideTests.Ride("81-714.1");
        var buttons = Play.Find<StationCamBtn>("Game").Cam;
        // The train stops 90 past the first station's position.
        RideTests.StopAt(RideScene.StationZ(0) + 90);
        EngineHost.Tap(KeyCode.O);
        Run(() => DoorsController.Instance.isOpenDoors(), 5);
        // The station camera buttons stay hidden until the third camera is chosen.
        Assert.False(buttons.activeSelf);
        EngineHost.Tap(KeyCode.Alpha3);
        var cams = RideScene.Stations[0].stationCamera.GetComponent<StationCam>().Cams;
        Assert.True(buttons.activeSelf);
        Assert.Equal(new[] { true, false }, cams.Select(c => c.activeSelf));
        Play.Click("NextStationCamera");
        Assert.Equal(new[] { false, true }, cams.Select(c => c.activeSelf));
        Assert.False(cams[1].GetComponent<Camera>().enabled); // it draws a frame a second only
        EngineHost.Run(3);
        Play.Click("StationDoors");
        // The doors button in the camera view closes the doors.
        Run(() => !DoorsController.Instance.isOpenDoors(), 5);
        EngineHost.Tap(KeyCode.Alpha1);
        // Going back to the first camera hides the station buttons again.
        Assert.False(buttons.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWonRideGivesAStarForEachMarkItsPassengersReachItsTimeAndTheWinSound()
    {
        RideTests.Ride("81-714.1", "game");
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.U);
        // U takes the train on toward the finish, and the choice canvas may take up to 400 seconds
        // to appear.
        Run(() => UICoinCounter.Instance.ChooseCanvas.activeSelf, 400);
        int passangers = GameController.Instance.passangersTransfered;
        RideScene.Finish.onClick.Invoke();
        EngineHost.Run(1.5f);
        // Each star fills when the passengers carried reach its mark of 5, 15 or 28. For example,
        // 20 passengers give 1, 1, 0.
        Assert.Equal(new[] { 5, 15, 28 }.Select(mark => passangers >= mark ? 1f : 0f), StarsLevel.Instance.Star.Select(s => s.value));
        Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
        Assert.True(Play.Find<AudioSource>("Win sound").isPlaying);
        Assert.Contains("Analytics: SessionLevel", EngineHost.Logs);
        // A time scale of 0 stops the game behind the win menu.
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFineShowsItsWarningForThreeSecondsAndTheLastEndsTheRideLost()
    {
        RideTests.Ride("81-714.1");
        EngineHost.KeyDown(KeyCode.A);
        EngineHost.KeyDown(KeyCode.W);
        // With A and W held the train runs into its first fine within 30 seconds.
        Run(() => GameController.Instance.tickets == 1, 30);
        var warning = WarningWindow.Instance.WarningWindows[0];
        Assert.True(warning.activeSelf);
        // 3.2 seconds is past the three that the warning stays up.
        EngineHost.Run(3.2f);
        Assert.False(warning.activeSelf);
        // The fines go on until the last one opens the fail window.
        Run(() => UICoinCounter.Instance.FailWindow.activeSelf, 30);
        Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
        Assert.True(Play.Find<AudioSource>("Loose sound").isPlaying);
        Assert.Contains("Analytics: SessionLevelFail", EngineHost.Logs);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }
}
