using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Trains bought and chosen, store purchases, repair and paint in the menu (M3-M6).</summary>
public class ShopTests : IDisposable
{
    readonly string dir = Play.Fresh();

    public ShopTests() => EngineHost.Run(1f);

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
    }

    void Restart() { Play.Restart(dir); EngineHost.Run(1f); }
    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); EngineHost.Frame(); }
    static void Click(Component parent, string button) => Click(parent.transform.Find(button).gameObject);
    static TrainsManagerInterface Window => TrainsManagerInterface.Instance;
    static TrainChangeMenuView View => Find<TrainChangeMenuView>();
    static bool Shaking(ShopSubway shop, bool gold) => (gold ? shop.GoldUI : shop.SilverUI)[0].GetComponent<UITweener>().enabled;

    /// <summary>Steps the train-change menu with the Down key to the named train.</summary>
    static void ShowTrain(string train)
    {
        for (int i = 0; i < 8 && View.nameTrain.text != "TRAIN " + train; i++) EngineHost.Tap(KeyCode.DownArrow);
        Assert.Equal("TRAIN " + train, View.nameTrain.text);
    }

    /// <summary>Clicks the train's entry in the train list, which puts its model on show.</summary>
    static void ShowListTrain(string train)
    {
        UnityEngine.Object.FindObjectsOfType<uiMenuTrain>().First(e => e.name == train + "(Clone)").Click();
        EngineHost.Frame();
    }

    [Fact]
    public void M3_TrainIsBoughtForSilverAndChosenWithTheKeys()
    {
        Stats.Silver = 600;
        ShowTrain("81-717.5");
        EngineHost.Tap(KeyCode.Return);
        Assert.Equal(100, Stats.Silver);
        Assert.True(Stats.IsTrainBuyed("81-717.5"));
        EngineHost.Tap(KeyCode.Return);
        Assert.Equal("81-717.5", Stats.GetGameTrain());
    }

    [Theory]
    [InlineData("BuySilver", 100, 60)]
    [InlineData("BuyGold", 600, 10)]
    public void M3_TrainWindowSellsTheTrainOnShow(string button, int silver, int gold)
    {
        Stats.Silver = 600;
        Stats.Gold = 60;
        ShowListTrain("81-717.5");
        Click(Window.BuyLevelTrain);
        Click(Window.SelectTypePaid.transform.Find(button).gameObject);
        Assert.True(Stats.IsTrainBuyed("81-717.5"));
        Assert.Equal((silver, gold), (Stats.Silver, Stats.Gold));
        Assert.True(Window.NextButton.activeSelf);
        Assert.False(Window.BuyLevelTrain.activeSelf);
    }

    [Theory]
    [InlineData(100, 60, false)]
    [InlineData(100, 10, true)]
    public void M3_TooLittleMoneyInTheMenuShakesTheCounterAndBuysNothing(int silver, int gold, bool goldShakes)
    {
        Stats.Silver = silver;
        Stats.Gold = gold;
        ShowTrain("81-717.5");
        EngineHost.Tap(KeyCode.Return);
        Assert.Equal(!goldShakes, Stats.IsTrainBuyed("81-717.5"));
        Assert.Equal(goldShakes, Shaking(ShopSubway.Instance, true));
    }

    [Fact]
    public void M3_TooLittleMoneyInTheTrainWindowFlashesSilverAndOpensTheShopForGold()
    {
        Stats.Silver = 499;
        Stats.Gold = 49;
        ShowListTrain("81-717.5");
        Click(Window.BuyLevelTrain);
        Click(Window.SelectTypePaid.transform.Find("BuySilver").gameObject);
        Assert.NotEqual(Color.white, ShopSubway.Instance.SilverBtn.color);
        Click(Window.SelectTypePaid.transform.Find("BuyGold").gameObject);
        Assert.True(ShopSubway.Instance.ShopWindow.activeSelf);
        Assert.False(Stats.IsTrainBuyed("81-717.5"));
        Assert.Equal((499, 49), (Stats.Silver, Stats.Gold));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(3, true)]
    [InlineData(4, false)]
    public void M3_LevelLockHoldsUntilTheLevel(int level, bool locked)
    {
        Stats.Level = level;
        Stats.Silver = 5000;
        Restart();
        ShowListTrain("81-740");
        Assert.Equal(locked, Window.WindowLock.activeSelf);
        Assert.Equal(!locked, Window.BuyLevelTrain.activeSelf);
        ShowTrain("81-740");
        Assert.Equal(locked, View.lockedButton.gameObject.activeSelf);
        EngineHost.Tap(KeyCode.Return);
        Assert.Equal(!locked, Stats.IsTrainBuyed("81-740"));
    }
}
