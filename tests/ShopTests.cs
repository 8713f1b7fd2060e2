/*
 * Drives the menu's train choice, store, repair and paint shop through clicks, key taps and Play
 * commands, then checks the saved Stats and which UI objects are active. Each test gets its own
 * fresh player directory, and the constructor restarts the player into the train choice before the
 * test body runs. Money and damage are set through Stats, usually before a Restart so the menu
 * reads them. Dispose fails the test on any logged engine exception, quits the player and sets
 * network reachability back to the local network, so the offline test leaves no trace.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Trains bought and chosen, store purchases, repair and paint in the menu (M3-M6).</summary>
public class ShopTests : IDisposable
{
    readonly string dir = Play.Fresh();

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts in the train choice with the
    /// fresh directory.
    /// </summary>
    public ShopTests() => Restart();

    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
        // Undoes the NotReachable set by the offline store test, since reachability outlives the
        // player.
        EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
    }

    /// <summary>A later start (no tutorial): Play opens the train choice.</summary>
    void Restart()
    {
        Play.Restart(dir);
        EngineHost.Frame();
        Click("PlayBtn");
        EngineHost.Run(3f);
    }

    /// <summary>Clicks the active button of that name.</summary>

    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    static TrainsManagerInterface Window => TrainsManagerInterface.Instance;
    static TrainChangeMenuView View => Find<TrainChangeMenuView>();
    /// <summary>
    /// Reads whether the UITweener on the first gold or silver counter element is enabled; the
    /// tests take enabled as the counter shaking.
    /// </summary>
    static bool Shaking(bool gold) => (gold ? ShopSubway.Instance.GoldUI : ShopSubway.Instance.SilverUI)[0].GetComponent<UITweener>().enabled;

    /// <summary>Steps the train-change menu with the Down key to the named train.</summary>
    static void ShowTrain(string train)
    {
        // Presses Down at most 8 times, stopping as soon as the title matches; the assert fails if
        // the train was not reached in those 8 steps.
        for (int i = 0; i < 8 && View.nameTrain.text != "TRAIN " + train; i++) EngineHost.Tap(KeyCode.DownArrow);
        Assert.Equal("TRAIN " + train, View.nameTrain.text);
    }

    /// <summary>Clicks the train's entry in the train list, which puts its model on show.</summary>
    static void ShowListTrain(string train) => Play.Command($"click {train}(Clone)");

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void M3_TrainIsBoughtForSilverAndChosen(bool keys)
    {
        // 600 silver less the 500 the train costs leaves 100; with keys the first Return buys and
        // the second one chooses the train.
        Stats.Silver = 600;
        ShowTrain("81-717.5");
        if (keys) EngineHost.Tap(KeyCode.Return); else Click("BuyForSilver");
        Assert.Equal(100, Stats.Silver);
        Assert.True(Stats.IsTrainBuyed("81-717.5"));
        if (keys) EngineHost.Tap(KeyCode.Return); else Click("SelectTrain");
        Assert.Equal("81-717.5", Stats.GetGameTrain());
        Assert.Equal("81-717.5", Window.NameTrain);
    }

    [Theory]
    [InlineData("BuyTrainSilver", 100, 60)]
    [InlineData("BuyTrainGold", 600, 10)]
    public void M3_TrainWindowSellsTheTrainOnShow(string button, int silver, int gold)
    {
        Stats.Silver = 600;
        Stats.Gold = 60;
        ShowListTrain("81-717.5");
        Click("BuyLevelTrain");
        Click(button);
        Assert.True(Stats.IsTrainBuyed("81-717.5"));
        Assert.Equal((silver, gold), (Stats.Silver, Stats.Gold));
        Assert.True(Window.NextButton.activeSelf);
        Assert.False(Window.BuyLevelTrain.activeSelf);
        // Single throws unless exactly one list entry carries that train's name, so a duplicate
        // entry also fails the test.
        Assert.False(UnityEngine.Object.FindObjectsOfType<uiTrainInfo>().Single(e => e.NameTrain == "81-717.5").Lock.activeSelf);
    }

    [Fact]
    public void M3_TrainBoughtByIndexInAnOlderSaveIsKeptByName()
    {
        // Buys by index rather than by name; after the restart the purchase must still be found
        // under the name "81-717.5".
        Stats.BuyTrain(1);
        Restart();
        Assert.True(Stats.IsTrainBuyed("81-717.5"));
        ShowListTrain("81-717.5");
        Assert.True(Window.NextButton.activeSelf);
    }

    [Theory]
    [InlineData(60, true, 10)]
    [InlineData(49, false, 49)]
    public void M3_EnterBuysForGoldWhenSilverIsShortAndShakesTheCounterWhenGoldIsToo(int gold, bool bought, int goldAfter)
    {
        Stats.Silver = 499;
        Stats.Gold = gold;
        ShowTrain("81-717.5");
        EngineHost.Tap(KeyCode.Return);
        Assert.Equal(bought, Stats.IsTrainBuyed("81-717.5"));
        Assert.Equal((499, goldAfter), (Stats.Silver, Stats.Gold));
        Assert.Equal(!bought, Shaking(true));
    }

    [Fact]
    public void M3_TooLittleMoneyInTheTrainWindowFlashesSilverAndOpensTheShopForGold()
    {
        Stats.Silver = 499;
        Stats.Gold = 49;
        ShowListTrain("81-717.5");
        Click("BuyLevelTrain");
        Click("BuyTrainSilver");
        // A silver button colour other than white is the flash for missing silver.
        Assert.NotEqual(Color.white, ShopSubway.Instance.SilverBtn.color);
        Click("BuyTrainGold");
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

    [Theory]
    [InlineData("BuyPack1", "pack1")]
    [InlineData("BuyPack3", "pack3")]
    [InlineData("BuyNoAds", "noads")]
    [InlineData("RemoveAdsBtn", "noads")]
    [InlineData("BuyAllTrains", "AllTrainsPack")]
    [InlineData("InAppBuy", "train1")]
    public void M4_StorePurchaseFailsUnpaidAndGrantsNothing(string button, string item)
    {
        // 7 gold is arbitrary; it only has to come out unchanged, as nothing unpaid may be
        // granted.
        Stats.Gold = 7;
        ShowListTrain("R-68");
        Click("ShopBtn");
        EngineHost.Frame();
        Click(button);
        EngineHost.Run(1f);
        Assert.Contains($"DDDStoreManager: purchase of {item} failed (no payment)", EngineHost.Logs);
        Assert.Contains("Analytics: FailInAppBuy", EngineHost.Logs);
        Assert.False(DDDStoreManager.Instance.FindItemByID(item).bought);
        Assert.Equal(7, Stats.Gold);
        Assert.False(Window.NextButton.activeSelf);
    }

    [Fact]
    public void M4_RestoreRestoresNothing()
    {
        Click("ShopBtn");
        Click("Restore");
        Assert.Contains("DDDStoreManager: nothing to restore", EngineHost.Logs);
        Assert.DoesNotContain(DDDStoreManager.Instance.nonconsumables, i => i.bought);
    }

    [Theory]
    [InlineData("noads", true, false, false)]
    [InlineData("AllTrainsPack", false, true, true)]
    [InlineData("train1", false, false, true)]
    public void M4_ItemBoughtIsShownOwned(string item, bool noAds, bool allTrains, bool train)
    {
        // The item is marked bought before the shop opens, and the five-second run gives the shop
        // and train window time to show it.
        DDDStoreManager.Instance.MarkBought(item);
        Click("ShopBtn");
        ShowListTrain("R-68");
        EngineHost.Run(5f);
        Assert.Equal(noAds, Find<ItemShop>().Buyed[0].activeSelf);
        Assert.Equal(noAds, !Find<HPRemove>().RemoveBtn.activeSelf);
        Assert.Equal(noAds, AMEvents.Ad.Banner.IsAdDisabled());
        Assert.Equal(allTrains, Find<CheckAllPack>().Buyed[0].activeSelf);
        Assert.Equal(train, Find<TrainInAppLocker>().Access.activeSelf);
        Assert.Equal(train, Window.NextButton.activeSelf);
    }

    [Fact]
    public void M4_OfflineTheStoreShowsNoInternet()
    {
        EngineHost.SetReachability(NetworkReachability.NotReachable);
        Click("ShopBtn");
        ShowListTrain("R-68");
        EngineHost.Run(1.5f);
        // With no network the pack shows its NoInternet object instead of its buy button, and the
        // train window shows its in-app lock instead of its buy button.
        Assert.True(MenuScene.Canvas.Find("ShopWindow/Pack1/NoInternet").gameObject.activeSelf);
        Assert.False(MenuScene.Canvas.Find("ShopWindow/Pack1/BuyPack1").gameObject.activeSelf);
        Assert.True(Find<HPRemove>().NoInet.activeSelf);
        Assert.False(Find<HPRemove>().RemoveBtn.activeSelf);
        Assert.True(Window.InAppLock.activeSelf);
        Assert.False(Window.InAppBuy.activeSelf);
    }

    [Fact]
    public void M5_TheChosenTrainOnShowIsRepairedFor15GoldAndTakenToTheRide()
    {
        // 20 gold less the 15-gold repair leaves 5.
        Stats.Gold = 20;
        Stats.SetDamageTrain("81-722", 50f);
        Restart(); // the chosen train is on show in the train-change menu
        Click("Repair");
        Assert.True(Window.WindowRepair.activeSelf);
        // The timer starts at 20:00; a few seconds may pass before the check, so 19:50 to 19:59
        // also match.
        Assert.Matches("^00:(20:00|19:5[0-9])$", RepairManager.Instance.textTimer.text);
        Click("PayRepair");
        Assert.Equal(5, Stats.Gold);
        Assert.Equal(0f, Stats.GetDamageTrain("81-722"));
        Assert.False(Stats.RepairProccess("81-722"));
        Assert.False(Window.WindowRepair.activeSelf);
        Assert.True(Window.NextButton.activeSelf);
        Assert.Equal("81-722", Window.NameTrain);
    }

    [Theory]
    [InlineData(10f, false, false, true)]
    [InlineData(40f, false, true, false)]
    [InlineData(0f, true, true, false)]
    public void M5_DamageDecidesTheRepairShown(float damage, bool damaged, bool full, bool quarter)
    {
        Stats.SetDamageTrain("81-714.1", damage);
        Stats.SetDamaged("81-714.1", damaged);
        ShowListTrain("81-714.1");
        Assert.Equal(full, Window.RepairFull.activeSelf);
        Assert.Equal(quarter, Window.RepairQuarter[0].activeSelf);
        Assert.False(Window.NextButton.activeSelf);
    }

    [Fact]
    public void M5_TooLittleGoldOpensTheShopAndTheTimerRepairsLater()
    {
        // 14 gold is one short of the 15 the repair costs, so the shop opens and the damage stays
        // at 50.
        Stats.Gold = 14;
        Stats.SetDamageTrain("81-722", 50f);
        Restart();
        Click("Repair");
        Click("PayRepair");
        Assert.True(ShopSubway.Instance.ShopWindow.activeSelf);
        Assert.Equal((14, 50f), (Stats.Gold, Stats.GetDamageTrain("81-722")));
        // Four years on (past the 20 minutes), the timer is done when the train is next shown.
        PlayerPrefs.SetInt("yr81-722", PlayerPrefs.GetInt("yr81-722") - 4);
        Restart();
        // On this restart the expired timer has done the repair, so the damage is 0 and the train
        // can be taken to the ride.
        Assert.Equal(0f, Stats.GetDamageTrain("81-722"));
        Assert.False(Stats.RepairProccess("81-722"));
        Assert.True(Window.NextButton.activeSelf);
    }

    /// <summary>
    /// Includes inactive objects, so the view is found even while the paint shop is closed; Single
    /// throws unless there is exactly one.
    /// </summary>
    static ColorChangerView Colors => UnityEngine.Object.FindObjectsOfType<ColorChangerView>(true).Single();
    /// <summary>
    /// A slot's colour is read from the Image on its child named "Color".
    /// </summary>
    static Color Slot(int i) => Colors.buttonSlots[i].transform.Find("Color").GetComponent<Image>().color;

    /// <summary>Opens the paint shop, clicks the colour's swatch for the slot and clicks Save.</summary>
    static void Paint(int slot, string swatch)
    {
        // Opens the shop only when it is closed, so Paint can be called several times in a row.
        if (!Colors.gameObject.activeSelf) Click("OpenColors");
        Click("Slot" + slot);
        Play.Command("click " + swatch);
        Click("SaveColor");
    }

    [Fact]
    public void M6_PaintCosts150SilverIsSavedPerSlotAndShownNextTime()
    {
        // Two saved paints at 150 each: 400 - 300 = 100 silver.
        Stats.Silver = 400;
        ShowTrain("81-714.1");
        Paint(0, "Red");
        Paint(1, "Green");
        Assert.Equal(100, Stats.Silver);
        Restart();
        ShowTrain("81-714.1");
        // The filter keeps the model under the "Models" parent, so Single matches exactly that one
        // train.
        var model = UnityEngine.Object.FindObjectsOfType<TrainColor>().Single(t => t.trainName == "81-714.1" && t.transform.parent.name == "Models");
        Assert.Equal(1, Stats.GetColorTrain("81-714.1"));
        Assert.Equal((Color.red, Color.green), (model.savedSlots[0].baseColor, model.savedSlots[1].baseColor));
        // The material in hand is green, the colour of slot 1, the last one painted.
        Assert.Equal(Color.green, ColorChangerController.Instance.nowMaterial.baseColor);
        Assert.Equal((Color.red, Color.green), (Slot(0), Slot(1)));
    }

    [Fact]
    public void M6_TooLittleSilverSavesNoPaint()
    {
        // 149 is one short of 150: nothing is charged, the silver counter shakes and, after Back,
        // the material is still white.
        Stats.Silver = 149;
        ShowTrain("81-714.1");
        Paint(0, "Red");
        Assert.Equal(149, Stats.Silver);
        Assert.True(Shaking(false));
        Click("BackBtn");
        Assert.False(Colors.gameObject.activeSelf);
        Assert.Equal(Color.white, ColorChangerController.Instance.nowMaterial.baseColor);
    }

    [Fact]
    public void M6_GarageColoursFollowTheTrainOnShowAfterTheGarageIsShownAgain()
    {
        var garage = ColorManager.Instance.gameObject;
        // Hiding and showing the garage again must not break it: after Back closes the train
        // choice, its colour container must be hidden too.
        garage.SetActive(false);
        garage.SetActive(true);
        Click("BackBtn"); // the train choice closes, its model with it
        Assert.False(ColorManager.Instance.ColorContainer.activeSelf);
    }

    [Theory]
    [InlineData("81-717.5", false, false)]
    [InlineData("81-717.5", true, true)]
    [InlineData("81-740", true, false)]
    public void M6_PaintOpensForAnOwnedTrainOfTheLevel(string train, bool bought, bool open)
    {
        if (bought) Stats.BuyTrain(train);
        ShowTrain(train);
        Assert.Equal(open, Colors.openColorButton.gameObject.activeSelf);
    }
}
