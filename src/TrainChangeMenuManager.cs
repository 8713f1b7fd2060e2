/*
 * Runs the train selection menu. Start spawns a hidden model and a clickable icon for each train
 * without a DLC app id, hooks the view's buttons and shows the train stored in Stats. ChangeTrain
 * is the one path that switches the shown train: it updates the model, icon, biography and view,
 * then notifies TrainUISpawner and the "SetTrain" event. SelectTrain saves the shown train as the
 * game train, and the buy methods charge Stats and refresh the display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class TrainChangeMenuManager : MonoBehaviour
{
    public List<TrainSO> trains = new List<TrainSO>();
    
    /// <summary>
    /// Only non-DLC trains get entries, so these maps can hold fewer trains than the list;
    /// navigation skips trains that are missing here.
    /// </summary>
    Dictionary <TrainSO,GameObject> trainsModelInstanced = new Dictionary<TrainSO, GameObject>();
    Dictionary<TrainSO, ItemTrainIcon> trainsIconInstanced = new Dictionary<TrainSO, ItemTrainIcon>();

    public TrainChangeMenuView view;
    public Transform iconParentObj;
    public Transform modelParentObj;

    public GameObject prefabDLCButton;
   
    TrainSO _curentTrain;
    int curentTrainNum;
    /// <summary>
    /// Setting the train keeps curentTrainNum equal to its index in trains, or -1 when it is not in
    /// the list.
    /// </summary>
    TrainSO curentTrain
    {
        get { return _curentTrain; }
        set
        {
            _curentTrain = value;
            curentTrainNum = trains.IndexOf(value);
        }
    }
    
    void Start ()
    {
        view.InitMaxParams(trains);
        foreach (var train in trains)
        {
            if (train.dlcAppID == string.Empty)
            {
                GameObject model = Instantiate(train.trainModelPrefab ,modelParentObj);
                trainsModelInstanced.Add(train, model);
                model.SetActive(false);

                // The icon's click callback captures this train and shows it through ChangeTrain.
                ItemTrainIcon itemIcon = train.trainIconPrefab.Spawn(train, iconParentObj, () => { ChangeTrain(train); });
                trainsIconInstanced.Add(train , itemIcon);
            }
            else
            {
            }
        }

        view.onSelectButtonClick += SelectTrain;
        view.onBuySilverButtonClick += BuyTrainSilver;   
        view.onBuyGoldButtonClick += BuyTrainGold;

        view.onNextTrainClick += NextTrain;
        view.onPreviosTrainClick += PreviosTrain;
        

        //устанавливаем поезд г.о с которым мы начали сцену
        var gameTrain = Stats.GetGameTrain();
        // Matches on the unlocalized name; when several trains share a name, the last match wins.
        foreach (var train in trains)
        {
            if (train.info.nonLocolizeName == gameTrain)
            {
                curentTrain = train;

            }
        }
        ChangeTrain(curentTrain);
        SelectTrain();
    }

    /// <summary>
    /// Goes to the next list index and wraps to 0 after the last one, passing over the DLC trains,
    /// which have no model or icon here.
    /// </summary>
    void PreviosTrain()
    {
        int num = curentTrainNum;
        // Example with five trains: num 4 becomes 0.
        do num = num < trains.Count - 1 ? num + 1 : 0;
        while (!trainsModelInstanced.ContainsKey(trains[num]));
        ChangeTrain(trains[num]);
    }

    /// <summary>
    /// Goes to the previous list index and wraps to the last one from 0, passing over the DLC
    /// trains.
    /// </summary>
    void NextTrain()
    {
        int num = curentTrainNum;
        // Example with five trains: num 0 becomes 4.
        do num = num > 0 ? num - 1 : trains.Count - 1;
        while (!trainsModelInstanced.ContainsKey(trains[num]));
        ChangeTrain(trains[num]);
    }

    void SelectTrain()
    {
        foreach (var trainIcon in trainsIconInstanced)
        {
            trainIcon.Value.selected = false;
        }

        // The shown train must have an icon, so it must be a non-DLC train.
        trainsIconInstanced[curentTrain].selected = true;

        Stats.SetGameTrain(curentTrain.info.nonLocolizeName);
    }

    void BuyTrainSilver()
    {
        if (Stats.Silver >= curentTrain.priceSilver)
        {
            Stats.Silver -= curentTrain.priceSilver;
            // The purchase is recorded under the asset name, while selection stores
            // info.nonLocolizeName; calling ChangeTrain again refreshes the view for the new
            // ownership.
            Stats.BuyTrain(curentTrain.name);
            ChangeTrain(curentTrain);
             SteamStatsAndAchievements.SetAchiv(AchivData.depot_chief);

        }
        else
        {
            ShopSubway.Instance.SilverNoMoneyAnim();
        }
        // The coin animation plays whether or not the purchase went through.
        ShopSubway.Instance.AnimationCoins();
    }

    void BuyTrainGold()
    {
        if (Stats.Gold >= curentTrain.priceGold)
        {
            Stats.Gold -= curentTrain.priceGold;
            Stats.BuyTrain(curentTrain.name);
            ChangeTrain(curentTrain);
            SteamStatsAndAchievements.SetAchiv(AchivData.depot_chief);
        }
        else
        {
            ShopSubway.Instance.GoldNoMoneyAnim();
        }
        ShopSubway.Instance.AnimationCoins();
    }

    public void ChangeTrain(TrainSO train)
    {
        foreach (var keyValue in trainsModelInstanced)
        {
            keyValue.Value.SetActive(false);
        }
        // The train must have been spawned in Start, since every map lookup here uses it as a key.
        trainsModelInstanced[train].SetActive(true);

        foreach (var keyValue in trainsIconInstanced)
        {
            keyValue.Value.curentClickImg.SetActive(false);
        }
        trainsIconInstanced[train].Click();

        GetComponent<BiographyManager>().SetInfo(train,trainsModelInstanced[train].GetComponent<BioItem>());
        view.ChangeTrain(train);

       
        // The field is set after the lookups and before ClickTrain, so curentTrainNum already
        // holds the new index.
        curentTrain = train;
        // The train list (same order) follows it: the train window, repair and the ride read the list's train.
        if (TrainUISpawner.Instance != null) TrainUISpawner.Instance.ClickTrain(curentTrainNum);
        EventAgregator.Invoke("SetTrain", curentTrain);
    }

    public TrainSO CurentTrain()
    {
        return curentTrain;
    }
}
