// The menu scene's shop part (M3-M6): the coin counters and the store window, the train window with
// its lock, buy and repair states, the train list it follows, the train-change menu, the paint shop.
// Built under MenuScene.Canvas with the Inspector values the classes read; art is left blank.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static partial class MenuScene
{
    /// <summary>The menu's trains: name, level that opens it (0: free), price in silver and in gold.</summary>
    static readonly (string name, int level, int silver, int gold)[] ShopTrains =
    {
        ("81-714.1", 0, 0, 0), ("81-722", 0, 0, 0), ("F76", 0, 0, 0), ("DKZ15", 0, 0, 0),
        ("81-717.5", 1, 500, 50), ("81-740", 5, 1500, 150),
    };
    /// <summary>The train sold in the store, and its store item.</summary>
    const string InAppTrain = "R-68", InAppItem = "train1";

    static partial void Shop()
    {
        var shop = Add<ShopSubway>("ShopSubway", Canvas);
        shop.SilverUI = new[] { Counter("Silver") };
        shop.GoldUI = new[] { Counter("Gold") };
        Add<InAppSubway>("InAppSubway");
        Add<HelperAlarm>("HelperAlarm", Canvas, h => h.ts = Add<TweenTransform>("Alarm", h.transform, t => t.enabled = false));
        Add<GetRemove>("GetRemove", Canvas, g => { g.WindowAsk = Ui("Ask", g.transform); g.SadWindow = Ui("Sad", g.transform); g.HappyWindow = Ui("Happy", g.transform, false); });
        Add<HPRemove>("RemoveAds", Canvas, h => { h.RemoveBtn = Btn("Remove", h.transform, h.Remove).gameObject; h.NoInet = Ui("NoInternet", h.transform, false); });

        // The store window: gold packs, no-ads, the all-trains pack, restore.
        var store = Ui("ShopWindow", Canvas, false).transform;
        shop.ShopWindow = store.gameObject;
        shop.ShopBtn = Btn("ShopButton", Canvas, shop.OpenShop).gameObject;
        for (int i = 1; i <= 3; i++)
        {
            int pack = i;
            Add<NonConsItem>("Pack" + pack, store, p => { p.id = pack - 1; p.PriceItem = Add<Text>("Price", p.transform); p.ActiveElements = new[] { Btn("Buy", p.transform, () => shop.BuyPack(pack)).gameObject }; p.NonActiveElements = new[] { Ui("NoInternet", p.transform) }; });
        }
        Add<ItemShop>("NoAds", store, n => { n.PriceItem = Add<Text>("Price", n.transform); n.ActiveElements = new[] { Btn("Buy", n.transform, shop.BuyAdsInShop).gameObject }; n.NonActiveElements = new[] { Ui("NoInternet", n.transform) }; n.Buyed = new[] { Ui("Bought", n.transform) }; });
        Add<CheckAllPack>("AllTrainsPack", store, a => { a.NonBuyed = new[] { Btn("Buy", a.transform, a.BuyAllPack).gameObject }; a.Buyed = new[] { Ui("Bought", a.transform) }; });
        Add<AllPackItem>("AllTrains", store, a => { a.NonBuyed = Ui("NotBought", a.transform); a.Buyed = Ui("Bought", a.transform, false); });
        shop.RestoreBtn = Btn("Restore", store, shop.Restore).gameObject;
        shop.LoadRestore = Ui("RestoreWait", store, false);
        var menu = Object.FindObjectOfType<MenuController>();
        menu.Shop = store.gameObject;

        // The train window: what TrainLocker and inAppLocker show for the train on show.
        var repair = Add<RepairManager>("RepairManager", Canvas, r => r.Shop = store.gameObject);
        var window = Add<TrainsManagerInterface>("TrainWindow", Canvas);
        var w = window.transform;
        window.MaxDamageTrain = 40;
        window.NextButton = shop.NextButton = Ui("Next", w);
        window.LockButton = Ui("Lock", w);
        window.WindowLock = Ui("WindowLock", w, false);
        window.WindowTextLockLevel = Add<Text>("Text", window.WindowLock.transform);
        var paid = window.SelectTypePaid = shop.TryPaid = Ui("SelectTypePaid", w, false);
        window.BuyLevelTrain = Btn("BuyLevelTrain", w, () => paid.SetActive(true)).gameObject;
        window.PriceSilver = shop.CurSilverTrain = Add<Text>("PriceSilver", paid.transform);
        shop.SilverBtn = Btn("BuySilver", paid.transform, shop.tryPaySilver).GetComponent<Image>();
        window.PriceGold = shop.CurGoldTrain = Add<Text>("PriceGold", paid.transform);
        Btn("BuyGold", paid.transform, shop.tryPayGold);
        window.InAppBuy = Btn("InAppBuy", w, shop.BuySpecialTrain).gameObject;
        window.PriceInApp = Add<Text>("Price", window.InAppBuy.transform);
        window.InAppOnline = new[] { Ui("Online", w) };
        window.InAppOffline = new[] { Ui("Offline", w) };
        window.InAppLock = Ui("InAppLock", w);
        window.RepairQuarter = new[] { Ui("RepairIcon", w) };
        window.RepairFull = Btn("Repair", w, repair.SetRepair).gameObject;
        window.WindowRepair = repair.RepairWindow = Ui("WindowRepair", w, false);
        repair.textTimer = Add<Text>("Timer", window.WindowRepair.transform);
        repair.progress = Add<Image>("Progress", window.WindowRepair.transform);
        Btn("Pay", window.WindowRepair.transform, repair.TryPayRepair);

        // The train list: an entry and a model per train; the model on show sets the train window.
        var list = Ui("TrainList", Canvas);
        var entries = new List<GameObject>();
        var models = new List<GameObject>();
        foreach (var t in ShopTrains)
        {
            var entry = Entry(t.name);
            var info = entry.AddComponent<uiTrainInfo>();
            info.NameTrain = t.name;
            info.Silver = t.silver.ToString();
            info.SilverPrice = Add<Text>("Price", entry.transform);
            info.Lock = Ui("Lock", entry.transform);
            info.IconTrain = Add<Image>("Icon", entry.transform);
            info.Access = info.Locked = new GameObject[0];
            entries.Add(EngineHost.MakePrefab(entry));
            var model = Model(t.name);
            AddPaint(model, t.name);
            var locker = model.AddComponent<TrainLocker>();
            locker.FreeTrain = t.level == 0;
            locker.TargetLevel = t.level;
            locker.TargetSilver = t.silver;
            locker.TargetGold = t.gold;
            models.Add(EngineHost.MakePrefab(model));
        }
        var inAppEntry = Entry(InAppTrain);
        var inApp = inAppEntry.AddComponent<TrainInAppLocker>();
        inApp.idInApp = InAppItem;
        inApp.BlockIcn = Ui("Block", inAppEntry.transform);
        inApp.IcnTrain = Add<Image>("Icon", inAppEntry.transform);
        inApp.Access = Ui("Access", inAppEntry.transform);
        inApp.Lock = Ui("Lock", inAppEntry.transform);
        inApp.PriceObj = Ui("PriceObj", inAppEntry.transform);
        inApp.Price = Add<Text>("Price", inApp.PriceObj.transform);
        inApp.NoInet = Ui("NoInternet", inAppEntry.transform);
        entries.Add(EngineHost.MakePrefab(inAppEntry));
        var inAppModel = Model(InAppTrain);
        inAppModel.AddComponent<ColorParams>().NameTrain = InAppTrain;
        inAppModel.AddComponent<inAppLocker>().idInApp = InAppItem;
        models.Add(EngineHost.MakePrefab(inAppModel));
        var spawner = list.AddComponent<TrainUISpawner>();
        spawner.eventSelect = new TrainUISpawner.SelectTrainEvent();
        spawner.TrainPrefabs = entries.ToArray();
        spawner.Target = list.transform;
        Add<TrainModelSpawner>("TrainModels", Canvas, s => { s.PrefabTrains = models.ToArray(); s.PointSpawn = s.transform; });
        window.RepairFull.GetComponent<Button>().onClick.AddListener(spawner.SelectTrain);
        // The purchases of older saves, kept by the index of TrainSpawnManager's list.
        Add<ReSaverData>("ReSaverData", Canvas, r => r.NamesTrains = new[] { "81-714.1", "81-717.5", "AYG-27", "81-540.1" });

        // The train-change menu: the same trains as assets, each with its model and list icon.
        var change = Ui("TrainChangeMenu", Canvas).transform;
        change.gameObject.AddComponent<BiographyManager>().BioBtn = Ui("Biography", change);
        var view = Add<TrainChangeMenuView>("View", change);
        var v = view.transform;
        view.nameTrain = Add<Text>("Name", v);
        view.powerTrain = Add<Text>("Power", v);
        view.powerForegraund = Add<Image>("PowerBar", v);
        view.speedTrain = Add<Text>("Speed", v);
        view.speedForegraund = Add<Image>("SpeedBar", v);
        view.weightTrain = Add<Text>("Weight", v);
        view.weightForegraund = Add<Image>("WeightBar", v);
        view.passangersTrain = Add<Text>("Passangers", v);
        view.passangersForegraund = Add<Image>("PassangersBar", v);
        view.selectButton = Btn("Select", v, null);
        view.lockedButton = Btn("Locked", v, null);
        Add<Text>("Text", view.lockedButton.transform);
        view.buySilverButton = Btn("BuySilver", v, null);
        Add<Text>("Text", view.buySilverButton.transform);
        var icon = Ui("TrainIcon", null).AddComponent<ItemTrainIcon>();
        icon.icnTrain = Add<Image>("Icon", icon.transform);
        icon.nameTrain = Add<Text>("Name", icon.transform);
        icon.curentClickImg = Ui("Clicked", icon.transform);
        SetField(icon, "selectedImg", Ui("Selected", icon.transform));
        EngineHost.MakePrefab(icon);
        var manager = change.gameObject.AddComponent<TrainChangeMenuManager>();
        manager.view = view;
        manager.iconParentObj = Ui("Icons", change).transform;
        manager.modelParentObj = Obj("Models", change).transform;
        foreach (var t in ShopTrains)
        {
            var train = ScriptableObject.CreateInstance<TrainSO>();
            train.name = t.name;
            train.info = new TrainSO.TrainInfo();
            JsonUtility.FromJsonOverwrite("{\"_nameTrain\":\"" + t.name + "\"}", train.info);
            train.isFree = t.level == 0;
            train.levelToOpen = t.level;
            train.priceSilver = t.silver;
            train.priceGold = t.gold;
            train.trainIconPrefab = icon;
            var model = Obj(t.name);
            AddPaint(model, t.name);
            train.trainModelPrefab = EngineHost.MakePrefab(model);
            manager.trains.Add(train);
        }

        // The paint shop: the slots stay in view, the picker panel opens over them.
        var paint = Ui("Paint", Canvas).transform;
        var colors = Ui("ColorView", paint, false).AddComponent<ColorChangerView>();
        var c = colors.transform;
        colors.openColorButton = Btn("OpenColors", paint, null);
        colors.colorPicker = Add<CUIColorPicker>("Picker", c);
        colors.buttonMainColor = Btn("MainColor", c, null);
        Add<Text>("Text", colors.buttonMainColor.transform);
        colors.buttonLineColor = Btn("LineColor", c, null);
        Add<Text>("Text", colors.buttonLineColor.transform);
        colors.buttonSave = Btn("Save", c, null);
        colors.buttonDisable = Btn("Disabled", c, null);
        colors.buttonReset = Btn("Reset", c, null);
        colors.lockedColored = Ui("Locked", c);
        for (int i = 0; i < 4; i++)
        {
            var slot = Btn("Slot" + i, paint, null);
            Add<Image>("Frame", slot.transform);
            Add<Image>("Color", slot.transform);
            colors.buttonSlots.Add(slot);
        }
        var controller = Add<ColorChangerController>("ColorChanger", paint, p => SetField(p, "view", colors));
        menu.ColorController = controller;
        Add<ColorManager>("ColorGarage", Canvas, m => { m.ColorContainer = Ui("Colors", m.transform); m.ColorParticle = Add<ParticleSystem>("ColorDust", m.transform).gameObject; });
    }

    /// <summary>A coin counter; the game shakes it by its tween when the money is short.</summary>
    static Text Counter(string name)
    {
        var text = Add<Text>(name, Canvas);
        text.gameObject.AddComponent<TweenScale>().enabled = false;
        return text;
    }

    /// <summary>A button with its image; the click calls the action, as its Inspector call does.</summary>
    static Button Btn(string name, Transform parent, UnityAction click)
    {
        var button = Ui(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>A train list entry (a prefab); a click on it is uiMenuTrain.Click.</summary>
    static GameObject Entry(string train)
    {
        var entry = Ui(train, null);
        entry.AddComponent<uiMenuTrain>().FocusItem = Add<Image>("Focus", entry.transform);
        return entry;
    }

    /// <summary>A train model of the list (a prefab, once marked).</summary>
    static GameObject Model(string train)
    {
        var model = Obj(train);
        model.AddComponent<MenuTrain>().Lenses = Obj("Lenses", model.transform);
        return model;
    }

    /// <summary>The train's paint: its own exterior material, four slots of the default paint.</summary>
    static void AddPaint(GameObject model, string train)
    {
        var paint = model.AddComponent<TrainColor>();
        paint.trainName = train;
        paint.masks = new[] { new TrainColor.MaskLine(), new TrainColor.MaskLine(), new TrainColor.MaskLine(), new TrainColor.MaskLine() };
        paint.defaultMaterial = new TrainColor.TrainMaterial { baseColor = Color.white, lineColor = Color.blue };
        SetField(paint, "ExteriorMaterial", new Material((Shader)null));
    }

    /// <summary>Sets a private [SerializeField] field, as the Inspector does.</summary>
    static void SetField(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
