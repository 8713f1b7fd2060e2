/*
 * Plays the menu scene through the engine host: the first start's choices, loading the tutorial
 * and the lines, unlocking lines by level, Escape through the window stack, and settings and key
 * bindings that must survive a restart. A test begins either with Play.Fresh for a first start or
 * with SecondStart for a later one, and reaches the map picker with ToMaps. Persistence is checked
 * by changing something, calling Play.Restart on the same data folder and reading the value back.
 * End fails the test on any logged engine exception and quits the player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>The menu's first frame: the template menu has started and is ready.</summary>
    static void Ready()
    {
        EngineHost.Frame();
        // Every test starts from the template menu's main page in its Normal state.
        Assert.Equal(NMenu.NMenuState.Normal, MenuScene.NMenu.State);
    }

    /// <summary>A start after the first one (the tutorial is no longer offered), the menu ready.</summary>
    static string SecondStart()
    {
        string dir = Play.Fresh();
        Play.Restart(dir);
        Ready();
        return dir;
    }

    /// <summary>Play, then on to the map choice: the map picker is shown.</summary>
    static void ToMaps()
    {
        Click("PlayBtn");
        // Three seconds let the train choice come in before NextBtn is clicked.
        EngineHost.Run(3f);
        Click("NextBtn");
    }

    static void End()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
    }

    [Fact]
    public void M1_FirstStartPicksTheTutorialAndTrain_QuitSavesTheProfile()
    {
        string dir = Play.Fresh();
        Ready();
        Assert.NotNull(ProjectInfo.BuildSettings);
        Assert.True(MenuScene.FirstLaunch.NeedTutor);
        // On a first start the tutorial train is on show and the standard train is hidden.
        Assert.True(MenuScene.FirstLaunch.TutorTrain.activeSelf);
        Assert.False(MenuScene.FirstLaunch.TrainStandart.activeSelf);
        Assert.Equal("81-722", Stats.GetGameTrain());

        // The second start on the same folder no longer needs the tutorial, and it keeps the same
        // game train.
        Play.Restart(dir);
        Assert.False(MenuScene.FirstLaunch.NeedTutor);
        Assert.True(MenuScene.FirstLaunch.TrainStandart.activeSelf);
        Assert.Equal("81-722", Stats.GetGameTrain());
        End();
    }

    [Theory]
    [InlineData(SystemLanguage.German, "F76")]
    [InlineData(SystemLanguage.Japanese, "DKZ15")]
    [InlineData(SystemLanguage.French, "81-722")]
    [InlineData(SystemLanguage.Ukrainian, "81-722")] // not a language of the build: English
    public void FirstStartTrainFollowsTheLanguage(SystemLanguage language, string train)
    {
        // The language is set before Play.Fresh because the first-start train is chosen when the
        // player starts. The finally block restores English for later tests.
        EngineHost.SetLanguage(language);
        try
        {
            Play.Fresh();
            Assert.Equal(train, Stats.GetGameTrain());
            End();
        }
        finally { EngineHost.SetLanguage(SystemLanguage.English); }
    }

    [Fact]
    public void M2_TutorialAndChosenLineLoadThroughTheLoadingScreen()
    {
        string dir = Play.Fresh();
        Click("PlayBtn");
        // On a first start, Play opens the tutorial cut first.
        Assert.True(MenuScene.FirstLaunch.StartCutTutorial[0].activeSelf);
        Click("TutorialBtn");
        Assert.True(EngineHost.RunUntil(() => Scene == "game0", 2f));

        Stats.Level = 14; // the profile reached level 15: the second line opens
        Play.Restart(dir);
        ToMaps();
        Click("NextMapBtn");
        Click("NextBtnMap");
        Click("ModeStandard");
        // The loading screen shows while the menu scene is still active. game1 follows within two
        // seconds.
        Assert.True(MenuScene.Loading.activeSelf);
        Assert.Equal("menu", Scene);
        Assert.True(EngineHost.RunUntil(() => Scene == "game1", 2f));
        Assert.Equal(1, Stats.GetModeGame());
        End();
    }

    [Theory]
    [InlineData(13, 1, false, "game0")] // score 14 < 15: line 1 stays locked, the last open line is kept
    [InlineData(14, 1, true, "game1")]
    [InlineData(58, 3, false, "game2")] // score 59 < 60
    [InlineData(59, 3, true, "game3")]
    public void MenuLinesOpenByScore(int level, int nextClicks, bool open, string scene)
    {
        string dir = Play.Fresh();
        Stats.Level = level;
        Play.Restart(dir);
        ToMaps();
        for (int i = 0; i < nextClicks; i++) Click("NextMapBtn");
        Assert.Equal(open, MenuScene.Scores.PlayMapButton.activeSelf);
        Click("NextBtnMap");
        Click("ModeStandard");
        // A locked line falls back to the last open one. Level 13 loads game0 and level 58 loads
        // game2.
        Assert.True(EngineHost.RunUntil(() => Scene == scene, 2f));
        End();
    }

    [Theory]
    [InlineData(0, KeyCode.RightArrow, "menu")] // line 1 needs level 15
    [InlineData(14, KeyCode.RightArrow, "game1")]
    [InlineData(59, KeyCode.LeftArrow, "game3")] // wraps from the first line to the last
    public void MapPickerOpensByLevel(int level, KeyCode arrow, string scene)
    {
        string dir = Play.Fresh();
        Stats.Level = level;
        Play.Restart(dir);
        ToMaps();
        EngineHost.Tap(arrow);
        EngineHost.Tap(KeyCode.Return);
        EngineHost.Run(1f);
        Assert.Equal(scene, Scene);
        End();
    }

    [Fact]
    public void EscapeGoesBackThroughTheWindowStack()
    {
        SecondStart();
        Click("SettingsBtn");
        // The settings window moves the template menu into its Settings state.
        Assert.Equal(NMenu.NMenuState.Settings, MenuScene.NMenu.State);
        Click("KeysBtn");
        Assert.True(MenuScene.KeysWindow.activeSelf);
        Assert.False(MenuScene.SettingsWindow.activeSelf);
        // Escape closes only the top window, so the keys window gives way to the settings window,
        // and the next Escape returns to Normal.
        EngineHost.Tap(KeyCode.Escape);
        Assert.True(MenuScene.SettingsWindow.activeSelf);
        Assert.False(MenuScene.KeysWindow.activeSelf);
        EngineHost.Tap(KeyCode.Escape);
        Assert.False(MenuScene.SettingsWindow.activeSelf);
        Assert.Equal(NMenu.NMenuState.Normal, MenuScene.NMenu.State);
        EngineHost.Tap(KeyCode.Escape); // at the root the stack stays
        // The history holds only the root page.
        Assert.Equal(new[] { "MainMenu" }, MenuScene.Windows.HistoryPages);
        End();
    }

    [Fact]
    public void M15_SettingsChangedAreAppliedSavedAndReadBack()
    {
        string dir = SecondStart();
        Click("SettingsBtn");
        Play.Command("set MusicSlider 0.4");
        Play.Command("set SoundSlider 0.7");
        Click("NextQuality");
        Click("NextQuality");
        // Two seconds let the new quality and the volumes take effect before they are read.
        EngineHost.Run(2f);
        Assert.Equal(0.4f, EngineHost.FindAll<CustomMusicSource>().Single().GetComponent<AudioSource>().volume);
        Assert.Equal(0.7f, MenuScene.Sound.GetComponent<AudioSource>().volume); // the click
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.True(GameObject.Find("MainCamera").GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().enabled);
        Click("NextPass");
        Click("NextSpeed");
        Click("NextMetric");
        Click("LightingBtn");
        Click("InformatorBtn");
        Click("AutopilotBtn");
        Play.Command("set ResolutionDropdown 0");
        Click("ApplyResolution");
        // The resolution is applied at once. Picking dropdown entry 0 gives a 1280 width.
        Assert.Equal(1280, Screen.width);

        // Every setting below is read back from the profile saved on quit.
        Play.Restart(dir);
        Click("SettingsBtn");
        EngineHost.Run(1f);
        Assert.Equal(0.4f, MenuScene.MusicSlider.value);
        Assert.Equal(0.7f, MenuScene.SoundSlider.value);
        Assert.Equal(0.7f, UserSettings.SoundVolume);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal("High", Text("PassangerText"));
        Assert.True(GameObject.Find("GradSpeedIcon").activeSelf);
        Assert.Equal("mph", Text("Metric"));
        Assert.Equal("Notched controls", Text("Speed"));
        Assert.Equal("Dynamic", Stats.GetLightingMode());
        Assert.Equal("Dynamic", Text("LightSettings"));
        Assert.Equal("Female", Text("Informator"));
        Assert.Equal("On", Text("AutopilotText"));
        Assert.Equal(0, MenuScene.Resolution.value);
        Assert.Equal(1280, Screen.width);
        End();
    }

    /// <summary>
    /// Takes the first active Text of that name. First throws if there is none.
    /// </summary>
    static string Text(string name) => EngineHost.FindAll<Text>(false).First(t => t.name == name).text;

    [Fact]
    public void MusicTurnedOffStaysSilentOnTheNextStart()
    {
        string dir = SecondStart();
        MenuScene.NMenu.OnMusicEnabledButton_Click(); // the template menu's music button: off, the volume kept
        Play.Restart(dir);
        EngineHost.Run(1f);
        // The music source starts silent even though the slider's volume was kept.
        Assert.Equal(0f, EngineHost.FindAll<CustomMusicSource>().Single().GetComponent<AudioSource>().volume);
        End();
    }

    [Fact]
    public void UnconfirmedResolutionGoesBackAfterTenSeconds()
    {
        SecondStart();
        Click("SettingsBtn");
        Play.Command("set ResolutionDropdown 0");
        Assert.True(MenuScene.ResolutionWindow.activeSelf);
        Assert.Equal(1280, Screen.width);
        // 10.5 seconds passes the ten-second limit without a confirmation, so the width returns to
        // 1920, the dropdown to entry 2, and the window closes.
        EngineHost.Run(10.5f);
        Assert.Equal(1920, Screen.width);
        Assert.Equal(2, MenuScene.Resolution.value);
        Assert.False(MenuScene.ResolutionWindow.activeSelf);
        End();
    }

    [Fact]
    public void M16_ReboundKeyClearsItsOldOwnerAndIsLoadedOnTheNextStart()
    {
        string dir = SecondStart();
        Click("SettingsBtn");
        Click("KeysBtn");
        Rebind(KeyType.Horn, KeyCode.W); // W was SpeedUp's
        Assert.Equal("W", BindText(KeyType.Horn));
        // The key's old owner is left with no key and shows "None".
        Assert.Equal("None", BindText(KeyType.SpeedUp));

        Play.Restart(dir);
        // The bindings are read back from the saved profile on the next start.
        Assert.Equal(KeyCode.W, KeyboardSettings.GetKey(KeyType.Horn));
        Assert.Equal(KeyCode.None, KeyboardSettings.GetKey(KeyType.SpeedUp));
        End();
    }

    [Fact]
    public void EscapeCancelsAKeyBinding()
    {
        SecondStart();
        Click("SettingsBtn");
        Click("KeysBtn");
        Play.Command("click Key " + KeyType.Horn);
        EngineHost.Tap(KeyCode.Escape);
        // Escape ends the wait for a key without binding it, so Horn keeps its H.
        Assert.Equal("H", BindText(KeyType.Horn));
        Assert.Equal(KeyCode.H, KeyboardSettings.GetKey(KeyType.Horn));
        End();
    }

    /// <summary>
    /// Finds the key field named "Key " followed by the type. First throws if no such field exists.
    /// </summary>
    static RFKeyboardSettings Field(KeyType type) => MenuScene.Keys.First(k => k.name == "Key " + type);
    static string BindText(KeyType type) => Field(type).GetComponent<Text>().text;

    static void Rebind(KeyType type, KeyCode key)
    {
        // Clicking the field makes it wait for the next key, which the tap then supplies.
        Play.Command("click Key " + type);
        EngineHost.Tap(key);
    }
}
