/*
 * Drives the garage and the two main menus as a player would, by tapping keys and clicking named
 * buttons, and checks the scene, the objects on show and the experience left afterwards. Each test
 * opens a scene on a fresh player with Open, performs a space-separated list of steps with Do,
 * inspects active objects with Shown, and finishes with End. End fails the test on any engine
 * exception logged during the run and then quits the player. The platform test changes a static
 * build setting and puts "windows" back in a finally block, so later tests still see the default.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    /// <summary>A fresh player, then the host loads the scene (as a scene opened in the editor) and runs its first frame.</summary>
    static void Open(string scene)
    {
        // A new empty data folder each time, so no experience or bought train carries over from an
        // earlier test.
        Play.Fresh();
        EngineHost.LoadScene(scene);
        EngineHost.Frame();
    }

    /// <summary>Each step is a key tapped or a button clicked, by name.</summary>
    static void Do(string steps)
    {
        foreach (var step in steps.Split(' '))
        {
            // A step that parses as a KeyCode is tapped and gets no extra frame. Any other step
            // must name an active button, or First throws and the test fails.
            if (Enum.TryParse(step, out KeyCode key)) { EngineHost.Tap(key); continue; }
            EngineHost.FindAll<Button>(false).First(b => b.name == step).onClick.Invoke();
            EngineHost.Frame();
        }
    }

    /// <summary>
    /// Only active objects count, matched by exact name.
    /// </summary>
    static bool Shown(string name) => EngineHost.FindAll<GameObject>(false).Any(g => g.name == name);

    static void End()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
    }

    [Fact]
    public void M2_GarageChoosesATrainAndALine_GameStartsWithThatTrain()
    {
        Open("garage");
        // Set after the scene has loaded. The train costs 500, so 500 leaves exactly 0 once it is
        // bought.
        Stats.Exp = 500;
        Do("Right Buy Play");
        Assert.True(Shown("LevelChooser"));
        Assert.Equal(0, Stats.Exp);
        Do("Play");
        // One more frame lets the scene load finish before the active scene is read.
        EngineHost.Frame();
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Equal("81-717.5", Train.player.NameTrain);
        End();
    }

    [Theory]
    [InlineData("garage", "Right", 499, false)]
    [InlineData("mainmenu", "Start Train1", 499, false)]
    [InlineData("mainmenu", "Start Train1", 500, true)]
    public void BuyingATrainTakesItsPriceInExp_TooLittleIsRefused(string scene, string choose, int exp, bool bought)
    {
        Open(scene);
        Stats.Exp = exp;
        Do(choose);
        // Play stays hidden until the chosen train is owned.
        Assert.False(Shown("Play"));
        Assert.Equal("500", EngineHost.FindAll<UILabel>(false).Single(l => l.name == "Price").text);
        Do("Buy");
        Assert.Equal(bought, Stats.IsTrainAvailable(1));
        // A refused purchase leaves the experience as it was. For example, 499 stays 499.
        Assert.Equal(bought ? 0 : exp, Stats.Exp);
        Assert.Equal(bought, Shown("Play"));
        End();
    }

    [Theory]
    [InlineData("mac", "game")]
    [InlineData("windows", "newmainmenu")]
    public void NewMainMenuFreeMacBuildSkipsTheGarage(string platform, string scene)
    {
        AMConfigsParser.AMBuildParamsInside.platform = platform;
        try
        {
            Open("newmainmenu");
            Do("Start");
            EngineHost.Run(0.5f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            // On mac the game scene loads directly and no Garage object exists. On windows the
            // menu stays and shows the garage.
            Assert.Equal(scene != "game", Shown("Garage"));
            End();
        }
        finally { AMConfigsParser.AMBuildParamsInside.platform = "windows"; }
    }

    [Theory]
    [InlineData("newmainmenu", "Return Play", "Escape", true)]
    [InlineData("mainmenu", "Start Return", "Back", false)]
    public void BackStepsFromMapToGarageToStart_OnlyNewMainMenuQuitsThere(string scene, string toMap, string back, bool quits)
    {
        Open(scene);
        Do(toMap);
        Assert.True(Shown("Map"));
        Do(back);
        Assert.True(Shown("Garage"));
        Assert.False(Shown("Map"));
        Do(back);
        Assert.True(Shown("StartScreen"));
        Assert.False(Shown("Garage"));
        Do(back);
        // After the third back step, only the newmainmenu scene asks to quit. Both menus keep the
        // start screen on show.
        Assert.Equal(quits, EngineHost.QuitRequested);
        Assert.True(Shown("StartScreen"));
        End();
    }

    [Fact]
    public void GarageBackLeavesTheLineChooser_ThenLoadsTheMenuBeforeIt()
    {
        Open("garage");
        Do("Play Back");
        Assert.False(Shown("LevelChooser"));
        Assert.Equal("garage", SceneManager.GetActiveScene().name);
        // The first Back only closes the line chooser. The second one leaves the garage scene.
        Do("Back");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        End();
    }
}
