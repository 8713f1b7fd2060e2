/*
 * Runs a three-screen menu (start, garage, map) built on GameObjects. One screen is active at a
 * time, one train and one map preview are shown, and the DepoController is told which are chosen.
 * Each frame, Update reads Return and Escape and decides whether the shared play or buy button
 * shows, using Stats availability and the depot's price tables. Play moves from the garage to the
 * map, and from the map it loads the game scene. On the start screen, a free mac build goes
 * straight to the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewMainMenu : MonoBehaviour {

    public GameObject startScreen;
    public GameObject garageScreen;
    public GameObject mapScreen;

    public GameObject[] trains;
    public GameObject[] maps;

    public DepoController depo;

    public GameObject play;
    public GameObject buy;

    public Text buyText;

    public int currentTrain;
    public int currentLevel;

    public bool freeVersion;

    // Use this for initialization
    void Start()
    {
        // This replaces the inspector value with a scene search. It must come before EnableTrain
        // and EnableMap, which both call into depo.
        depo = UnityEngine.Object.FindObjectOfType<DepoController>();
        EnableScreen(startScreen);
        EnableTrain(0);
        EnableMap(0);

        // True only when the platform is "mac" and the payment is "free".
        freeVersion = AMConfigsParser.AMBuildParamsInside.platform == "mac" && AMConfigsParser.AMBuildParamsInside.payment == "free";
    }

    public void EnableScreen(GameObject screen)
    {
        startScreen.SetActive(false);
        garageScreen.SetActive(false);
        mapScreen.SetActive(false);

        screen.SetActive(true);
    }

    public void EnableTrain(int num)
    {
        currentTrain = num;
        // Array index equals train number. A num outside the range hides every preview but is
        // still passed to the depot.
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(i == num);
        }
        depo.ChooseTrain(num);

    }

    public void EnableMap(int num)
    {
        currentLevel = num;
        for (int i = 0; i < maps.Length; i++)
        {
            maps[i].SetActive(i == num);
        }
        depo.ChooseLevel(num);
    }
    
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (startScreen.activeSelf)
            {
                OnStartGame();
            }
        }
        // Escape steps back one screen, from map to garage to start. On the start screen it quits
        // the application.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (startScreen.activeSelf)
            {
                Application.Quit();
            }
            else if (garageScreen.activeSelf)
            {
                EnableScreen(startScreen);
            }
            else if (mapScreen.activeSelf)
            {
                EnableScreen(garageScreen);
            }
        }
        // Running this every frame lets the buttons follow purchases without an explicit refresh.
        UpdatePlayBuy();
    }

    void UpdatePlayBuy()
    {
        // These are separate ifs. Since screens change only through EnableScreen, just one block
        // applies.
        if (startScreen.activeSelf)
        {
            play.SetActive(false);
            buy.SetActive(false);
        }
        if (garageScreen.activeSelf)
        {
            if (Stats.IsTrainAvailable(currentTrain))
            {
                play.SetActive(true);
                buy.SetActive(false);
            }
            else
            {
                buyText.text = depo.trainPrices[currentTrain].ToString();
                buy.SetActive(true);
                play.SetActive(false);
            }
        }
        if (mapScreen.activeSelf)
        {
            if (Stats.IsLevelAvailable(currentLevel))
            {
                play.SetActive(true);
                buy.SetActive(false);
            }
            else
            {
                buyText.text = depo.levelPrices[currentLevel].ToString();
                buy.SetActive(true);
                play.SetActive(false);
            }
        }
    }

    public void Buy()
    {
        // The buttons are not refreshed here; the next Update does that.
        if (garageScreen.activeSelf)
        {
            depo.BuyTrain(currentTrain);
        }
        else if (mapScreen.activeSelf)
        {
            depo.BuyLevel(currentLevel);
        }
    }
    public void Play()
    {
        if (garageScreen.activeSelf)
        {
            depo.ChooseTrain(currentTrain);
            EnableScreen(mapScreen);
        }
        else if (mapScreen.activeSelf)
        {
            depo.ChooseLevel(currentLevel);
            CustomLevelLoader.LoadLevel("game");
        }
    }

    public void OnStartGame()
    {
        SoundPlayer.Instance.PlayClick();

        // Free builds skip the garage and map and set the spawner index to -1 before the game
        // scene loads.
        if(freeVersion) { TrainSpawnManager.currentSpawner = -1; CustomLevelLoader.LoadLevel("game"); } else { EnableScreen(garageScreen); }
        
    }
}
