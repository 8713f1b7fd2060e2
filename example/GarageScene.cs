// The older menu flow's scenes, with the Inspector values their classes read (art left blank); each
// holds a DepoController (the depot: three trains shown as 3D previews, three levels as pictures,
// unlocked with experience). "garage": DepoInterface's train chooser, then its level chooser; its
// Back and Play load the scenes before and after it in the build ("menu" and "game").
// "mainmenu": MainMenu, the NGUI menu (start screen, garage, map, loading), with PlayButton giving
// Enter/Space to its play button. "newmainmenu": NewMainMenu, its Unity UI version (Escape steps
// back). Both menus load "game" themselves.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GarageScene
{
    public static void Build(string name)
    {
        var canvas = SceneKit.Ui("Canvas", null).transform;
        var depo = Depot();
        Parts(name, canvas);
        if (name == "garage")
        {
            var chooser = depo.gameObject.AddComponent<DepoInterface>();
            chooser.buyButton = SceneKit.Button("Buy", canvas, chooser.OnBuyButtonClick).gameObject;
            SceneKit.Add<LocalizedUILabel>("Price", chooser.buyButton.transform);
            chooser.playButton = SceneKit.Button("Play", canvas, chooser.OnPlayButtonClick).gameObject;
            chooser.money = SceneKit.Add<UILabel>("Exp", canvas).gameObject;
            chooser.levelChooserWidget = SceneKit.Obj("LevelChooser", canvas, false);
            depo.levelImageHolder = SceneKit.Add<UITexture>("LevelImage", chooser.levelChooserWidget.transform);
            SceneKit.Button("Back", canvas, chooser.OnBackButtonClick);
            SceneKit.Button("Left", canvas, chooser.OnLeftButtonClick);
            SceneKit.Button("Right", canvas, chooser.OnRightButtonClick);
            return;
        }
        SceneKit.Add<SoundPlayer>("SoundPlayer", null, s => s.Sounds = new[] { AudioClip.Create("click", 4410, 1, 44100, false) });
        if (name == "mainmenu")
        {
            var menu = SceneKit.Add<MainMenu>("MainMenu", canvas);
            var t = menu.transform;
            menu.startScreen = SceneKit.Add<UIWidget>("StartScreen", t);
            SceneKit.Button("Start", menu.startScreen.transform, menu.PlayButton);
            menu.garage = SceneKit.Add<UIWidget>("Garage", t);
            menu.map = SceneKit.Add<UIWidget>("Map", t);
            depo.levelImageHolder = SceneKit.Add<UITexture>("LevelImage", menu.map.transform);
            menu.loading = SceneKit.Add<UIWidget>("Loading", t);
            menu.playButton = SceneKit.Add<UIWidget>("Play", t);
            menu.playButton.gameObject.AddComponent<PlayButton>();
            SceneKit.Button(menu.playButton.gameObject, menu.PlayButton);
            menu.buyButton = SceneKit.Add<UIWidget>("Buy", t);
            SceneKit.Button(menu.buyButton.gameObject, menu.BuyButton);
            menu.buyLabel = SceneKit.Add<UILabel>("Price", menu.buyButton.transform);
            SceneKit.Button("Back", t, menu.BackButton);
            var choose = new UnityAction[] { menu.ChooseTrain0, menu.ChooseTrain1, menu.ChooseTrain2, menu.ChooseLevel0, menu.ChooseLevel1, menu.ChooseLevel2 };
            menu.garageButtons = new UIButton[3];
            menu.mapButtons = new UIButton[3];
            for (int i = 0; i < 3; i++)
            {
                menu.garageButtons[i] = SceneKit.Button("Train" + i, menu.garage.transform, choose[i]).gameObject.AddComponent<UIButton>();
                menu.mapButtons[i] = SceneKit.Button("Level" + i, menu.map.transform, choose[3 + i]).gameObject.AddComponent<UIButton>();
            }
        }
        else
        {
            var menu = SceneKit.Add<NewMainMenu>("NewMainMenu", canvas);
            var t = menu.transform;
            menu.startScreen = SceneKit.Ui("StartScreen", t);
            SceneKit.Button("Start", menu.startScreen.transform, menu.OnStartGame);
            menu.garageScreen = SceneKit.Ui("Garage", t);
            menu.mapScreen = SceneKit.Ui("Map", t);
            depo.levelImageHolder = SceneKit.Add<UITexture>("LevelImage", menu.mapScreen.transform);
            menu.play = SceneKit.Button("Play", t, menu.Play).gameObject;
            menu.buy = SceneKit.Button("Buy", t, menu.Buy).gameObject;
            menu.buyText = SceneKit.Add<Text>("Price", menu.buy.transform);
            menu.trains = new GameObject[3];
            menu.maps = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                int n = i;
                SceneKit.Button("Train" + i, menu.garageScreen.transform, () => menu.EnableTrain(n));
                SceneKit.Button("Level" + i, menu.mapScreen.transform, () => menu.EnableMap(n));
                menu.trains[i] = SceneKit.Obj("Model" + i);
                menu.maps[i] = SceneKit.Ui("MapImage" + i, menu.mapScreen.transform);
            }
        }
    }

    /// <summary>The depot: the first three trains of the ride's list and a picture per level (its holder is on the level screen).</summary>
    static DepoController Depot()
    {
        var depo = SceneKit.Add<DepoController>("Depo");
        depo.trainPrices = new[] { 0, 500, 1000 };
        depo.levelPrices = new[] { 0, 300, 600 };
        depo.trainPrefabs = new List<Train>();
        for (int i = 0; i < 3; i++) depo.trainPrefabs.Add(Preview(RideScene.TrainNames[i]));
        depo.levelTextures = new Texture2D[] { new Texture2D(), new Texture2D(), new Texture2D() };
        return depo;
    }

    /// <summary>A train as the depot shows it: the parts it switches off (driving, route, controls, camera, lights).</summary>
    static Train Preview(string name)
    {
        var car = SceneKit.Obj(name);
        var train = car.AddComponent<Train>();
        train.NameTrain = name;
        car.AddComponent<RouteFollower>();
        car.AddComponent<TrainUserControls>();
        car.AddComponent<TrainController>().maxSpeed = 80; // below 18 km/h it marks the train damaged
        SceneKit.Add<Camera>("Camera", car.transform);
        SceneKit.Add<TrainLights>("Lights", car.transform);
        return EngineHost.MakePrefab(train);
    }

    /// <summary>The screens' smaller parts: the depot's three views with their buttons ("garage"), the
    /// experience on an NGUI label, the black screen, two NGUI frame loops and the NGUI volume bar
    /// ("mainmenu"), the experience on a Unity UI text and the one volume slider ("newmainmenu"); a
    /// volume bar sets music and sound alike.</summary>
    static void Parts(string name, Transform canvas)
    {
        if (name == "garage")
        {
            var views = SceneKit.Add<DepoCameraManager>("DepoCameras", canvas);
            views.frontCamera = SceneKit.Add<Camera>("FrontView").gameObject;
            views.salonCamera = SceneKit.Add<Camera>("SalonView").gameObject;
            views.autoCamera = SceneKit.Add<Camera>("AutoView").gameObject;
            views.frontCameraBtn = SceneKit.Button("FrontViewBtn", canvas, views.FrontCamera).image;
            views.salonCameraBtn = SceneKit.Button("SalonViewBtn", canvas, views.SalonCamera).image;
            views.autoCameraBtn = SceneKit.Button("AutoViewBtn", canvas, views.AutoCamera).image;
            views.selectedColor = Color.yellow;
        }
        else if (name == "mainmenu")
        {
            SceneKit.Add<UICoins>("Coins", canvas).label = SceneKit.Add<UILabel>("CoinsLabel", canvas);
            SceneKit.Add<BlackScreenController>("BlackScreen", canvas, b => b.texture = b.gameObject.AddComponent<UITexture>());
            var frames = SceneKit.Add<NGUISpriteAnim>("LogoFrames", canvas);
            frames.Item = frames.gameObject.AddComponent<UITexture>();
            frames.Frames = new Texture[] { new Texture2D(), new Texture2D() };
            frames.TimeBetween = 0.5f;
            var animator = SceneKit.Add<UITexture>("StartFrames", canvas).gameObject.AddComponent<UITextureAnimator>();
            animator.textures = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
            animator.speed = 6;
            animator.delay = 2;
            var bar = SceneKit.Add<UIProgressBar>("VolumeBar", canvas);
            bar.foregroundWidget = SceneKit.Add<UIWidget>("Foreground", bar.transform);
            bar.gameObject.AddComponent<SoundMusicBar>().additionalBar = SceneKit.Add<UIProgressBar>("VolumeBarCopy", canvas);
        }
        else
        {
            SceneKit.Add<Text>("Coins", canvas).gameObject.AddComponent<NewUICoins>();
            var volume = SceneKit.Ui("VolumeSlider", canvas).AddComponent<Slider>();
            var oneBar = volume.gameObject.AddComponent<NewSoundMusicBar>();
            volume.onValueChanged.AddListener(value => oneBar.OnValueChange());
        }
    }
}
