// Sharing a screenshot (JOBS.md R15): the weekly graph's repost and the paint shop's share, played in
// the menu scene.
using System;
using System.Linq;
using AppAdvisory.SharingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test gets its own fresh player directory; Dispose fails the test if the engine logged any
/// exception, then quits the player.
/// </summary>
public class ShareTests : IDisposable
{
    readonly string dir = Play.Fresh();
    /// <summary>
    /// The exact log line a share writes; tests count it, so one click must give exactly one.
    /// </summary>
    const string Shared = "VSSHARE: share screenshot";

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
    }

    /// <summary>
    /// Uses activeInHierarchy, so an object whose parent is inactive counts as hidden.
    /// </summary>
    static bool Shown(string name) => Find<Transform>(name).gameObject.activeInHierarchy;


    /// <summary>A later start: Play opens the train choice, then the paint shop of the train on show.</summary>
    void OpenPaint(bool afterGraphs = false)
    {
        Play.Restart(dir);
        EngineHost.Frame();
        if (afterGraphs)
        {
            Play.Command("click GraphsButton");
            Play.Command("wait 1.5");
            Play.Command("click CloseGraphs");
        }
        Click("PlayBtn");
        EngineHost.Run(3f);
        Click("OpenColors");
    }

    [Fact]
    public void R15_GraphRepostCopiesTheWeekAndSharesItsScreenshot()
    {
        Stats.Trips = 12;
        PlayerPrefsHelper.SetInt("persImage", 2);
        PlayerPrefsHelper.SetString("FIRSTGRAPHDAY", DateTime.Today.ToString());
        Stats.SetDayGraph("DayTrips", 0, 4);
        Play.Restart(dir);
        EngineHost.Run(1f);
        Click("GraphsButton");
        EngineHost.Run(1.5f);
        Click("RepostButton");
        // The share comes after a delay: no log right after the click, exactly one a second later.
        Assert.DoesNotContain(Shared, EngineHost.Logs);
        EngineHost.Run(1f);
        Assert.Single(EngineHost.Logs, Shared);
        Assert.Equal(DateTime.Today.ToString("dd.MM"), Find<Text>("RepostDate0").text);
        // Day 0's slider reads 1.0 (rounded to two places) when its value of 4 equals the shown
        // maximum of 4.
        Assert.Equal(("4", "4", 1.0), (Find<Text>("RepostMax").text, Find<Text>("RepostValue0").text, Math.Round(Find<Slider>("RepostDay0").value, 2)));
        Assert.Equal("TRIPS : <color=#ffa500ff>12</color>", Find<Text>("TotalTrips").text);
        // Only portrait 2 shows, matching the persImage value of 2 saved before the restart.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Shown("RepostPers" + i)));
    }

    [Fact]
    public void R15_PaintShopScreenshotShowsTheLogoNotThePicker_OnceAfterTheGraphs()
    {
        OpenPaint(afterGraphs: true);
        GameObject picker = Find<CUIColorPicker>("Picker").gameObject, logo = Find<Transform>("ShareLogo").gameObject;
        bool[] shot = null;
        // The handler records both states at the moment of the shot, so the first assert sees the
        // layout during the shot and the last one the layout restored after it.
        VSSHARE.OnScreenshotTaken += texture => shot = new[] { picker.activeSelf, logo.activeSelf };
        Click("ShareColor");
        Assert.Equal(new[] { false, true }, shot);
        Assert.Single(EngineHost.Logs, Shared);
        Assert.Equal((true, false), (picker.activeSelf, logo.activeSelf));
    }

    [Theory]
    [InlineData("SaveColor")]
    [InlineData("ResetColor")]
    public void R15_PaintShareIsHiddenWhileAColourIsUnsaved(string button)
    {
        OpenPaint();
        Stats.Silver = 150;
        Assert.True(Shown("SharePanel"));
        // Picking a colour without saving hides the share panel; either Save or Reset must bring
        // it back.
        Play.Command("set Picker #FF0000");
        Assert.False(Shown("SharePanel"));
        Click(button);
        Assert.True(Shown("SharePanel"));
    }
}
