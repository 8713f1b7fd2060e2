/*
 * Shows one TrainSO's stats on a selection screen and decides what its main action does.
 * InitMaxParams must run before ChangeTrain: it takes the largest power, speed, weight and
 * passenger values across the list and adds 10%. ChangeTrain then fills each bar as the train's
 * value over that maximum. LevelBuyedLocker shows the select, buy or locked button based on the
 * free flag, player level and purchase record, and stores the matching callback in
 * nowSelectAction, which Enter or NowSelectActionInvoke fires. The arrow keys and buttons call
 * callback fields that the owner must assign.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class TrainChangeMenuView : MonoBehaviour
{
    /// <summary>
    /// Starts as a no-op, so pressing Enter on a locked train does nothing unless a handler is
    /// assigned.
    /// </summary>
    public UnityAction onlockedButtonClick = () => { };

    public Text nameTrain;
    public Text powerTrain;
    public Image powerForegraund;
    float maxPower;
    public Text speedTrain;
    public Image speedForegraund;
    float maxSpeed;
    public Text weightTrain; 
    public Image weightForegraund;
    float maxWeight;
    public Text passangersTrain;
    public Image passangersForegraund;
    float maxPassangers;

    public Button selectButton;
    public UnityAction onSelectButtonClick;

    public Button lockedButton;

    public Button buySilverButton;
    public UnityAction onBuySilverButtonClick;

    public UnityAction onBuyGoldButtonClick;

    public UnityAction nowSelectAction;

    public UnityAction onNextTrainClick;
    public UnityAction onPreviosTrainClick;

    /// <summary>
    /// The listeners are added once in Awake and call the actions the manager sets in its Start.
    /// </summary>
    void Awake()
    {
        // The wrappers read the action field at click time, so it must be assigned before the
        // first click, but it can change afterwards.
        selectButton.onClick.AddListener(() => onSelectButtonClick());
        buySilverButton.onClick.AddListener(() => onBuySilverButtonClick());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            // Runs whichever callback LevelBuyedLocker chose last, so ChangeTrain must have run at
            // least once before Enter is pressed.
            nowSelectAction();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            onNextTrainClick();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            onPreviosTrainClick();
        }
    }

    public void NowSelectActionInvoke()
    {
        nowSelectAction();
    }

    public void InitMaxParams(List<TrainSO> trains)
    {
        foreach (TrainSO item in trains)
        {
            // The maxima start at 0 and are never reset, so calling this again keeps the earlier
            // maxima.
            if (maxPower < item.info.power) maxPower = item.info.power;
            if (maxSpeed < item.info.speed) maxSpeed = item.info.speed;
            if (maxWeight < item.info.weight) maxWeight = item.info.weight;
            if (maxPassangers < item.info.passangers) maxPassangers = item.info.passangers;
        }
        // The 10% headroom keeps the top train's bar short of full: a value of 200 gives a maximum
        // of 220 and a fill of about 0.91.
        maxPower *= 1.1f;
        maxSpeed *= 1.1f;
        maxWeight *= 1.1f;
        maxPassangers *= 1.1f;
    }

    static UnityAction rf;
    public void ChangeTrain(TrainSO train)
    {
        nameTrain.text = "TRAIN " + train.info.name;

        powerTrain.text = train.info.powerString;
        speedTrain.text = train.info.speed + " KPH";
        weightTrain.text = train.info.weight + " t";
        passangersTrain.text = train.info.passangers.ToString();

        // InverseLerp clamps the fill to 0..1 and returns 0 while the maximum is still 0.
        powerForegraund.fillAmount = Mathf.InverseLerp(0, maxPower, train.info.power);
        speedForegraund.fillAmount = Mathf.InverseLerp(0, maxSpeed, train.info.speed);
        weightForegraund.fillAmount = Mathf.InverseLerp(0, maxWeight, train.info.weight);
        passangersForegraund.fillAmount = Mathf.InverseLerp(0, maxPassangers, train.info.passangers);

        LevelBuyedLocker(train);
    }

    private void LevelBuyedLocker(TrainSO train)
    {
        if (train.isFree)
        {
            selectButton.gameObject.SetActive(true);
            buySilverButton.gameObject.SetActive(false);
            lockedButton.gameObject.SetActive(false);
            nowSelectAction = onSelectButtonClick;
        }
        else
        {
            //I subtract one because these are levels, and the next number is needed for local keys.
            if (Stats.Level < train.levelToOpen - 1)
            {
                selectButton.gameObject.SetActive(false);
                buySilverButton.gameObject.SetActive(false);
                lockedButton.gameObject.SetActive(true);
                // The localized [block] template is filled with levelToOpen, and the result is
                // passed through Localize again.
                lockedButton.GetComponentInChildren<Text>().text = Localizator.Localize(string.Format(Localizator.Localize("[block]"), train.levelToOpen));
                nowSelectAction = onlockedButtonClick;
            }
            else
            {
                // The purchase lookup uses the asset name, not the display name from info.
                if (!Stats.IsTrainBuyed(train.name))
                {
                    selectButton.gameObject.SetActive(false);
                    buySilverButton.gameObject.SetActive(true);
                    buySilverButton.GetComponentInChildren<Text>().text = train.priceSilver.ToString() + " " + Localizator.Localize("[Silver]");
                    lockedButton.gameObject.SetActive(false);
                    // When silver is short, Enter fires the gold callback, while clicking the
                    // visible button still calls the silver one.
                    if (train.priceSilver > Stats.Silver) nowSelectAction = onBuyGoldButtonClick;
                    else nowSelectAction = onBuySilverButtonClick;
                }
                else
                {
                    selectButton.gameObject.SetActive(true);
                    buySilverButton.gameObject.SetActive(false);
                    lockedButton.gameObject.SetActive(false);
                    nowSelectAction = onSelectButtonClick;
                }
            }
        }
    }
}
