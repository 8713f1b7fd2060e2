// The menu scene's shop part (M3-M6): the coin counters and the store window on the main screen;
// in the train choice (Core's TrainsUI, with its TrainsManagerInterface) the train window's lock, buy
// and repair states, the train list, the train-change menu, and the paint shop (Core's
// ColorChanger) with its colour swatches and its screenshot share (R15). The Inspector values are
// the ones the classes read; art is left blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
        Sound.Sounds = new List<AudioClip>(Sound.Sounds) { Clip("coins"), Clip("cashier"), Clip("speed_ticket"), Clip("colorSelect") }.ToArray();
        var shop = Obj("ShopSubway", Canvas).AddComponent<ShopSubway>();
        shop.SilverUI = new[] { Counter("Silver") };
        shop.GoldUI = new[] { Counter("Gold") };
        Obj("InAppSubway").AddComponent<InAppSubway>();
        var ask = Ui("GetRemove", Canvas).AddComponent<GetRemove>();
        ask.WindowAsk = Ui("AskNoAds", ask.transform);
        ask.SadWindow = Ui("Sad", ask.transform);
        ask.HappyWindow = Ui("Happy", ask.transform, false);
        var removeAds = Ui("RemoveAds", Canvas).AddComponent<HPRemove>();
        removeAds.RemoveBtn = Btn("RemoveAdsBtn", removeAds.transform, removeAds.Remove).gameObject;
        removeAds.NoInet = Ui("RemoveAdsNoInternet", removeAds.transform, false);

        // The store window: gold packs, no-ads, the all-trains pack, restore.
        var store = Ui("ShopWindow", Canvas, false).transform;
        Menu.Shop = shop.ShopWindow = store.gameObject;
        shop.ShopBtn = Btn("ShopBtn", Canvas, shop.OpenShop).gameObject;
        for (int i = 1; i <= 3; i++)
        {
            int pack = i;
            var item = Ui("Pack" + pack, store).AddComponent<NonConsItem>();
            item.id = pack - 1;
            item.PriceItem = Label("Price", item.transform);
            item.ActiveElements = new[] { Btn("BuyPack" + pack, item.transform, () => shop.BuyPack(pack)).gameObject };
            item.NonActiveElements = new[] { Ui("NoInternet", item.transform) };
        }
        var noAds = Ui("NoAds", store).AddComponent<ItemShop>();
        noAds.PriceItem = Label("Price", noAds.transform);
        noAds.ActiveElements = new[] { Btn("BuyNoAds", noAds.transform, shop.BuyAdsInShop).gameObject };
        noAds.NonActiveElements = new[] { Ui("NoInternet", noAds.transform) };
        noAds.Buyed = new[] { Ui("Bought", noAds.transform) };
        var allPack = Ui("AllTrainsPack", store).AddComponent<CheckAllPack>();
        allPack.NonBuyed = new[] { Btn("BuyAllTrains", allPack.transform, allPack.BuyAllPack).gameObject };
        allPack.Buyed = new[] { Ui("Bought", allPack.transform) };
        var allTrains = Ui("AllTrains", store).AddComponent<AllPackItem>();
        allTrains.NonBuyed = Ui("NotBought", allTrains.transform);
        allTrains.Buyed = Ui("Bought", allTrains.transform, false);
        shop.RestoreBtn = Btn("Restore", store, shop.Restore).gameObject;
        shop.LoadRestore = Ui("RestoreWait", store, false);

        // The train window: what the lockers of the train on show set (Next is the menu's own).
        var window = TrainsManager;
        var w = window.transform;
        var repair = Ui("RepairManager", w).AddComponent<RepairManager>();
        repair.Shop = store.gameObject;
        window.MaxDamageTrain = 40;
        window.NextButton = shop.NextButton = Menu.NextButton;
        window.LockButton = Ui("LockTrain", w);
        window.WindowLock = Ui("WindowLock", w, false);
        window.WindowTextLockLevel = Label("Text", window.WindowLock.transform);
        var paid = window.SelectTypePaid = shop.TryPaid = Ui("SelectTypePaid", w, false);
        window.BuyLevelTrain = Btn("BuyLevelTrain", w, () => paid.SetActive(true)).gameObject;
        window.PriceSilver = shop.CurSilverTrain = Label("PriceSilver", paid.transform);
        shop.SilverBtn = Btn("BuyTrainSilver", paid.transform, shop.tryPaySilver).image;
        window.PriceGold = shop.CurGoldTrain = Label("PriceGold", paid.transform);
        Btn("BuyTrainGold", paid.transform, shop.tryPayGold);
        window.InAppBuy = Btn("InAppBuy", w, shop.BuySpecialTrain).gameObject;
        window.PriceInApp = Label("Price", window.InAppBuy.transform);
        window.InAppOnline = new[] { Ui("InAppOnline", w) };
        window.InAppOffline = new[] { Ui("InAppOffline", w) };
        window.InAppLock = Ui("InAppLock", w);
        window.RepairQuarter = new[] { Ui("RepairIcon", w) };
        var repairFull = Btn("Repair", w, repair.SetRepair);
        window.RepairFull = repairFull.gameObject;
        window.WindowRepair = repair.RepairWindow = Ui("WindowRepair", w, false);
        repair.textTimer = Label("Timer", window.WindowRepair.transform);
        repair.progress = Img("Progress", window.WindowRepair.transform);
        Btn("PayRepair", window.WindowRepair.transform, repair.TryPayRepair);

        // The train list: an entry and a model per train; the model on show sets the train window.
        var entries = new List<GameObject>();
        var models = new List<GameObject>();
        foreach (var t in ShopTrains)
        {
            var entry = Entry(t.name);
            var info = entry.AddComponent<uiTrainInfo>();
            info.NameTrain = t.name;
            info.Silver = t.silver.ToString();
            info.SilverPrice = Label("Price", entry.transform);
            info.Lock = Ui("Lock", entry.transform);
            info.IconTrain = Img("Icon", entry.transform);
            info.Access = info.Locked = new GameObject[0];
            entries.Add(EngineHost.MakePrefab(entry));
            models.Add(EngineHost.MakePrefab(Locked(Model(t.name), t)));
        }
        var inAppEntry = Entry(InAppTrain);
        var inApp = inAppEntry.AddComponent<TrainInAppLocker>();
        inApp.idInApp = InAppItem;
        inApp.BlockIcn = Ui("Block", inAppEntry.transform);
        inApp.IcnTrain = Img("Icon", inAppEntry.transform);
        inApp.Access = Ui("Access", inAppEntry.transform);
        inApp.Lock = Ui("Lock", inAppEntry.transform);
        inApp.PriceObj = Ui("PriceObj", inAppEntry.transform);
        inApp.Price = Label("Price", inApp.PriceObj.transform);
        inApp.NoInet = Ui("NoInternet", inAppEntry.transform);
        entries.Add(EngineHost.MakePrefab(inAppEntry));
        var inAppModel = Model(InAppTrain);
        inAppModel.AddComponent<ColorParams>().NameTrain = InAppTrain;
        inAppModel.AddComponent<inAppLocker>().idInApp = InAppItem;
        models.Add(EngineHost.MakePrefab(inAppModel));
        var spawner = Ui("TrainList", w).AddComponent<TrainUISpawner>();
        spawner.eventSelect = new TrainUISpawner.SelectTrainEvent();
        spawner.TrainPrefabs = entries.ToArray();
        spawner.Target = spawner.transform;
        var modelSpawner = Obj("TrainModels", w).AddComponent<TrainModelSpawner>();
        modelSpawner.PrefabTrains = models.ToArray();
        modelSpawner.PointSpawn = modelSpawner.transform;
        repairFull.onClick.AddListener(spawner.SelectTrain);
        // The purchases of older saves, kept by the index of TrainSpawnManager's list.
        Obj("ReSaverData", Canvas).AddComponent<ReSaverData>().NamesTrains = new[] { "81-714.1", "81-717.5", "AYG-27", "81-540.1" };

        // The train-change menu: the same trains as assets, each with its model and list icon.
        var change = Ui("TrainChangeMenu", w).transform;
        change.gameObject.AddComponent<BiographyManager>().BioBtn = Ui("Biography", change);
        var view = Ui("TrainView", change).AddComponent<TrainChangeMenuView>();
        var v = view.transform;
        view.nameTrain = Label("TrainName", v);
        view.powerTrain = Label("Power", v);
        view.powerForegraund = Img("PowerBar", v);
        view.speedTrain = Label("Speed", v);
        view.speedForegraund = Img("SpeedBar", v);
        view.weightTrain = Label("Weight", v);
        view.weightForegraund = Img("WeightBar", v);
        view.passangersTrain = Label("Passangers", v);
        view.passangersForegraund = Img("PassangersBar", v);
        view.selectButton = Btn("SelectTrain", v);
        view.lockedButton = Btn("LockedTrain", v);
        Label("Text", view.lockedButton.transform);
        view.buySilverButton = Btn("BuyForSilver", v);
        Label("Text", view.buySilverButton.transform);
        var icon = Ui("TrainIcon", null).AddComponent<ItemTrainIcon>();
        icon.icnTrain = Img("Icon", icon.transform);
        icon.nameTrain = Label("Name", icon.transform);
        icon.curentClickImg = Ui("Clicked", icon.transform);
        SetField(icon, "selectedImg", Ui("Selected", icon.transform));
        EngineHost.MakePrefab(icon);
        var manager = change.gameObject.AddComponent<TrainChangeMenuManager>();
        manager.view = view;
        manager.iconParentObj = Ui("TrainIcons", change).transform;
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
            train.trainModelPrefab = EngineHost.MakePrefab(Locked(Obj(t.name), t));
            manager.trains.Add(train);
        }

        // The paint shop: the slots stay in view, the picker panel opens over them.
        var paint = ColorChanger.transform;
        paint.gameObject.SetActive(true);
        var colors = Ui("ColorView", paint, false).AddComponent<ColorChangerView>();
        var c = colors.transform;
        colors.openColorButton = Btn("OpenColors", paint);
        colors.colorPicker = Ui("Picker", c).AddComponent<CUIColorPicker>();
        colors.buttonMainColor = Btn("MainColor", c);
        Label("Text", colors.buttonMainColor.transform);
        colors.buttonLineColor = Btn("LineColor", c);
        Label("Text", colors.buttonLineColor.transform);
        colors.buttonSave = Btn("SaveColor", c);
        colors.buttonDisable = Btn("SaveDisabled", c);
        colors.buttonReset = Btn("ResetColor", c);
        colors.lockedColored = Ui("Locked", c);
        // The colour swatches: a click puts the swatch's colour in the picker.
        foreach (var (name, color) in new[] { ("Red", Color.red), ("Green", Color.green), ("Blue", Color.blue), ("Yellow", Color.yellow), ("White", Color.white), ("Black", Color.black) })
        {
            var swatch = Btn(name, c);
            swatch.image.color = color;
            swatch.onClick.AddListener(() => colors.StandartColor(swatch.image));
        }
        // The share panel: for the screenshot it hides the picker and shows the logo.
        var share = colors.shareController = Ui<TrainColorShare>("SharePanel", c);
        Btn("ShareColor", share.transform, share.Share);
        share.disabledObj.Add(colors.colorPicker.gameObject);
        share.enabledObj.Add(Ui("ShareLogo", c, false));
        for (int i = 0; i < 4; i++)
        {
            var slot = Btn("Slot" + i, paint);
            Img("Frame", slot.transform);
            Img("Color", slot.transform);
            colors.buttonSlots.Add(slot);
        }
        SetField(ColorChanger, "view", colors);
        var garage = Ui("ColorGarage", Canvas).AddComponent<ColorManager>();
        garage.ColorContainer = Ui("Colors", garage.transform);
        garage.ColorParticle = Obj("ColorDust", garage.transform);
        garage.ColorParticle.AddComponent<ParticleSystem>();
    }

    /// <summary>A coin counter; the game shakes it by its tween when the money is short.</summary>
    static Text Counter(string name)
    {
        var text = Label(name, Canvas);
        Tween<TweenScale>(text.gameObject);
        return text;
    }

    /// <summary>A train list entry (a prefab): a button whose click is uiMenuTrain.Click.</summary>
    static GameObject Entry(string train)
    {
        var entry = Ui(train, null);
        var item = entry.AddComponent<uiMenuTrain>();
        item.FocusItem = Img("Focus", entry.transform);
        SceneKit.Button(entry, item.Click);
        return entry;
    }

    /// <summary>A model of the train list, with its lenses.</summary>
    static GameObject Model(string train)
    {
        var model = Obj(train);
        model.AddComponent<MenuTrain>().Lenses = Obj("Lenses", model.transform);
        return model;
    }

    /// <summary>The train's paint (its own exterior material, slots of the default paint) and its
    /// lock: the level that opens it and its prices.</summary>
    static GameObject Locked(GameObject model, (string name, int level, int silver, int gold) train)
    {
        var paint = model.AddComponent<TrainColor>();
        paint.trainName = train.name;
        paint.masks = new[] { new TrainColor.MaskLine(), new TrainColor.MaskLine(), new TrainColor.MaskLine(), new TrainColor.MaskLine() };
        paint.defaultMaterial = new TrainColor.TrainMaterial { baseColor = Color.white, lineColor = Color.blue };
        SetField(paint, "ExteriorMaterial", new Material((Shader)null));
        var locker = model.AddComponent<TrainLocker>();
        locker.FreeTrain = train.level == 0;
        locker.TargetLevel = train.level;
        locker.TargetSilver = train.silver;
        locker.TargetGold = train.gold;
        return model;
    }
}
