// The rules of the menu's and garage's smaller parts (issue 16), played through their screens.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuPartsTests
{
    /// <summary>A start after the first one (no tutorial), the menu ready.</summary>
    static string SecondStart()
    {
        // The restart reuses the first start's folder, so it counts as a later start and the
        // tutorial is not offered.
        string dir = Play.Fresh();
        Play.Restart(dir);
        EngineHost.Frame();
        return dir;
    }

    /// <summary>Play: the train choice is on show.</summary>
    static void ToTrains()
    {
        Click("PlayBtn");
        // Three seconds let the train choice finish appearing before anything on it is clicked.
        EngineHost.Run(3f);
    }

    static bool Shown(string name) => EngineHost.FindAll<GameObject>(false).Any(g => g.name == name);

    static void Done()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
    }

    [Fact]
    public void MainScreenShowsTheSteamObjectsAfterFiveSeconds_FacebookOpensItsPage_ExitQuits()
    {
        SecondStart();
        Assert.False(Shown("SteamAchievements"));
        // The Steam objects appear only once five seconds have run.
        EngineHost.Run(5f);
        Assert.True(Shown("SteamAchievements"));
        Click("FacebookBtn");
        // The page opening is checked through the host's log.
        Assert.Contains("OpenURL: https://social.example/trains", EngineHost.Logs);
        Click("ExitBtn");
        Assert.True(EngineHost.QuitRequested);
        Done();
    }

    [Fact]
    public void SettingsUnitIconsFollowTheUnit_MoreGamesOnlyOnTheMainScreen()
    {
        SecondStart();
        Assert.True(Shown("MGButton"));
        Click("SettingsBtn");
        Assert.False(Shown("MGButton"));
        Assert.True(Shown("KphIcon"));
        Assert.False(Shown("MphIcon"));
        // One click turns the unit from KPH to MPH, and the two icons swap with it.
        Click("NextMetric");
        Assert.Equal("MPH", TypeSpeed.Instance.Metric);
        Assert.True(Shown("MphIcon"));
        Assert.False(Shown("KphIcon"));
        Click("BackSettings");
        // One frame after leaving the settings passes before the more-games button shows again.
        EngineHost.Frame();
        Assert.True(Shown("MGButton"));
        Done();
    }

    [Theory]
    [InlineData("Ivanov", false)]
    [InlineData("Ivanovich", true)]
    public void TheNamesOkButtonOpensPastSixLetters(string name, bool open)
    {
        SecondStart();
        Click("ProfileButton");
        Play.Command("type NameField " + name);
        Assert.Equal(open, Find<Button>("OkName").interactable);
        Done();
    }

    [Fact]
    public void TheProfileShowsTheSavedTotals()
    {
        string dir = Play.Fresh();
        (Stats.Trips, Stats.Passangers, Stats.Tickets) = (3, 40, 2);
        Play.Restart(dir);
        EngineHost.Frame();
        Click("ProfileButton");
        // The fines label shows the saved ticket count.
        Assert.Equal(new[] { "3", "40", "2" }, new[] { "SavedTrips", "SavedPassangers", "SavedFines" }.Select(n => Find<Text>(n).text));
        Done();
    }

    [Fact]
    public void EachLoadingScreenTakesTheNextFact()
    {
        string dir = Play.Fresh();
        Click("PlayBtn");
        Click("TutorialBtn");
        // RunUntil gives up and returns false if game0 has not loaded within two seconds.
        Assert.True(EngineHost.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "game0", 2f));
        Assert.Equal(2, PlayerPrefs.GetInt("numFact")); // fact 1 shown, fact 2 next
        Play.Restart(dir);
        EngineHost.Frame();
        ToTrains();
        Click("NextBtn");
        Click("NextBtnMap");
        Click("ModeStandard");
        Assert.True(EngineHost.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "game0", 2f));
        // The second loading screen moves the counter on from 2 to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("numFact"));
        Done();
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer, true)]
    [InlineData(RuntimePlatform.Android, false)]
    public void TheStoresRestoreShowsExceptOnAndroid(RuntimePlatform platform, bool shown)
    {
        try
        {
            SecondStart();
            // The platform is set after the start but before the shop opens. The finally block
            // puts back WindowsPlayer for later tests.
            EngineHost.SetPlatform(platform);
            Click("ShopBtn");
            Assert.Equal(shown, Shown("Restore"));
            Done();
        }
        finally { EngineHost.SetPlatform(RuntimePlatform.WindowsPlayer); }
    }

    [Theory]
    [InlineData(false, "SwipeZone", -100, 0, 2, 175f)] // a drag to the left: the next train after the chosen one, the list scrolls to it and the train-change menu shows it
    [InlineData(false, "SwipeZone", -60, 0, 1, 109f)]  // 80 pixels or less: a tap
    [InlineData(false, "SwipeZone", 100, 0, 0, 40f)]   // to the right: the previous train
    [InlineData(false, "TrainList", 0, -100, 2, 175f)] // a drag down the list: the next train
    [InlineData(false, "TrainList", 0, -100, 2, 175f, true)] // the same in the train choice left and opened again
    [InlineData(true, "SwipeZone", -100, 0, 1, 109f)]  // on the map choice: the next line
    public void SwipesStepTheTrainsOrTheLines(bool maps, string zone, float dx, float dy, int chosen, float listY, bool reopened = false)
    {
        SecondStart();
        ToTrains();
        // Leaving the train choice and coming back must not add a second set of train models.
        if (reopened) { Click("BackBtn"); ToTrains(); }
        if (maps) Click("NextBtn");
        Play.Command($"swipe {zone} {dx} {dy}");
        EngineHost.Run(0.6f);
        // The choice starts on index 1. A 100-pixel drag left passes the 80-pixel limit and gives
        // 2, a 60-pixel one counts as a tap and stays on 1, and a drag right gives 0.
        Assert.Equal(chosen, maps ? MenuScene.Menu.currentMap : TrainUISpawner.Instance.CurTrain);
        var change = Find<TrainChangeMenuManager>("TrainChangeMenu"); // the train on show is the list's
        // On the map choice the train is not stepped, so the change menu still shows trains[1].
        Assert.Equal(change.trains[maps ? 1 : chosen], change.CurentTrain());
        // The list's height is allowed a two-unit margin either way, for example 173 to 177 for
        // the third train.
        Assert.InRange(TrainUISpawner.Instance.transform.localPosition.y, listY - 2, listY + 2);
        Assert.Equal(TrainModelSpawner.Instance.PrefabTrains.Length, TrainModelSpawner.Instance.MenuTrains.Count); // a model a train, however often shown
        Done();
    }

    [Theory]
    [InlineData(0f, false)]
    [InlineData(50f, true)]
    public void TheStatBarsFillWithTheChosenTrain_RedWhenItIsDamaged(float damage, bool red)
    {
        string dir = Play.Fresh();
        // The damage is saved before the restart, so the chosen 81-722 comes back damaged.
        Stats.SetDamageTrain("81-722", damage);
        Play.Restart(dir);
        EngineHost.Frame();
        ToTrains();
        EngineHost.Run(1f);
        var bars = Find<TrainStatistic>("TrainStatistic").trainStat;
        // Each bar's fill may differ from its expected value by less than 0.02.
        Assert.Equal(new[] { 0.7f, 0.75f, 0.533f, 0.846f }, bars.Select(b => b.fillAmount), (a, b) => Mathf.Abs(a - b) < 0.02f);
        // A bar counts as red when its red channel is above its blue.
        Assert.Equal(red, bars[0].color.r > bars[0].color.b);
        Done();
    }

    [Fact]
    public void TrainInfoPlaysTheCutSceneCamerasInTurn_BiographyShowsTheTrain_IconsScrollTo_ViewLooksRound()
    {
        SecondStart();
        ToTrains();
        var cameras = Find<CutSceneItem>("CutScene").listCameras;
        // Four Info clicks cycle the cameras 0, 1, 2 and back to 0. The checked index is that of
        // the first enabled camera.
        foreach (int expected in new[] { 0, 1, 2, 0 })
        {
            Click("InfoBtn");
            Assert.Equal(expected, System.Array.FindIndex(cameras, c => c.enabled));
        }
        Click("Biography");
        EngineHost.Run(0.6f);
        Assert.Equal("A metro train of the 81-722 series.", Find<Text>("Biography").text);

        var icons = Find<Transform>("TrainIcons");
        // Clicking the third icon should scroll the icon list to the middle, 0.5 to three
        // decimals.
        icons.GetChild(2).GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(0.5f);
        Assert.Equal(0.5f, icons.GetComponent<ScrollRect>().verticalNormalizedPosition, 3);

        Click("BackBtn"); // the biography closes first
        Click("ViewBtn");
        var front = FrontCamera.Instance.FrontCam.transform;
        Play.Command("hold Mouse0");
        Play.Command("mouse 1 0");
        Play.Command("release Mouse0");
        // While the drag runs the front camera has already turned.
        Assert.NotEqual(0f, front.localEulerAngles.y);
        EngineHost.Run(1f);
        Assert.Equal(75f, front.localEulerAngles.y, 1); // the drag's turn (5 x 15 degrees a unit), no more once let go
        Done();
    }

    [Fact]
    public void TheLevelsThatOpenALineShowTheMapPrize()
    {
        Play.Fresh();
        EngineHost.Run(0.5f);
        Stats.Level = 14;
        EventAgregator.Invoke("LevelUp", 1);
        // The wait lets the level-up prizes appear before they are counted.
        EngineHost.Run(3.5f);
        Assert.Single(Find<Transform>("Prizes").GetComponentsInChildren<PrizeMap>());
        Assert.Equal((190, 10), (Stats.Silver, Stats.Gold)); // the map grants nothing
        Done();
    }

    [Fact]
    public void TheDepotShowsOneViewAtATime_ItsButtonTinted()
    {
        Play.Fresh();
        EngineHost.LoadScene("garage");
        EngineHost.Frame();
        Assert.True(Shown("FrontView"));
        Click("SalonViewBtn");
        // Only the chosen view is active, and only its button turns yellow.
        Assert.Equal(new[] { false, true, false }, new[] { "FrontView", "SalonView", "AutoView" }.Select(Shown));
        Assert.Equal(new[] { Color.white, Color.yellow, Color.white },
            new[] { "FrontViewBtn", "SalonViewBtn", "AutoViewBtn" }.Select(n => Find<Image>(n).color));
        Done();
    }

    [Fact]
    public void TheOlderMenusOneSliderSetsBothVolumes()
    {
        Play.Fresh();
        EngineHost.LoadScene("newmainmenu");
        EngineHost.Frame();
        // The older menu has one slider, which sets both the music and the sound volume.
        Play.Command("set VolumeSlider 0.3");
        Assert.Equal((0.3f, 0.3f), (UserSettings.MusicVolume, UserSettings.SoundVolume));
        Done();
    }

    [Fact]
    public void TheOlderMenusBarGoneWithItsSceneLeavesTheMusicVolumeAlone()
    {
        Play.Fresh();
        // The mainmenu scene is loaded and then replaced by menu. Moving the music slider to 0 and
        // then to 0.4 must end at 0.4, with nothing left behind by the older scene changing it.
        Play.Command("load mainmenu");
        EngineHost.LoadScene("menu");
        EngineHost.Frame();
        Click("SettingsBtn");
        Play.Command("set MusicSlider 0");
        Play.Command("set MusicSlider 0.4");
        Assert.Equal(0.4f, UserSettings.MusicVolume);
        Done();
    }
}
