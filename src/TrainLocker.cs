/*
 * Decides which train-window controls to show for one train and passes that decision to
 * TrainsManagerInterface. CheckTrain runs on enable and on every "UpdatePrices" event. It writes
 * the train name into TrainsManagerInterface and RepairManager, then checks level, purchase,
 * limited-event availability, repair state and damage in turn. When RepairManager exists, each
 * path ends in one LevelTrainEvent or RepairTrainEvent call.
 */
using UnityEngine;

public class TrainLocker : MonoBehaviour
{
    public int targetRewards = 10;
    public int TargetLevel;
    public int TargetSilver, TargetGold;
    public bool NeedOnlyLevel, FreeTrain, LimitedTrain;
    private int LevelPlayer;
    private string NameTrain;

    private void OnEnable()
    {
        // A TrainColor component must sit on the same object to supply the name.
        NameTrain = GetComponent<TrainColor>().trainName;
        if (TrainUISpawner.Instance != null)
        {
            TrainUISpawner.Instance.eventSelect.AddListener(OnClickResult);
        }
        CheckTrain();
        EventAgregator.AddListener("UpdatePrices", CheckTrain);
    }

    private void Start()
    {
    }

    private void OnDisable()
    {
        if (TrainUISpawner.Instance != null)
        {
            TrainUISpawner.Instance.eventSelect.RemoveListener(OnClickResult);
        }
        EventAgregator.RemoveListener("UpdatePrices", CheckTrain);
    }

    public void OnClickResult(int i)
    {
    }

    public bool IsOpen()
    {
        return true;
    }

    public void CheckTrain()
    {
        // With an empty name, only an error is logged and no controls change.
        if (NameTrain != string.Empty)
        {
            if (TrainsManagerInterface.Instance != null)
            {
                TrainsManagerInterface.Instance.NameTrain = NameTrain;
            }

            CheckStandart();
        }
        else Debug.LogError("WTF?");
    }

    void CheckStandart()
    {
        if (RepairManager.Instance != null)
        {
            RepairManager.Instance.NameTrain = NameTrain;

            if (FreeTrain == false)
            {
                // Example: curLevel 4 gives LevelPlayer 5, which passes TargetLevel 5 but fails
                // TargetLevel 6.
                LevelPlayer = StatisticPlayer.Instance.curLevel + 1;
                if (LevelPlayer >= TargetLevel)
                {
                    if (Stats.IsTrainBuyed(NameTrain))
                    {
                        CheckAllParams();
                    }
                    else
                    {
                        // The level is reached but the train is not bought, so prices and the buy
                        // button are shown (needBuy true, Access false).
                        TrainsManagerInterface.Instance.SetPricesLevelTrain(TargetGold, TargetSilver);
                        TrainsManagerInterface.Instance.LevelTrainEvent(true, false, TargetLevel);
                    }
                }
                else
                {
                    // The level is not reached, so the lock button and lock window are shown.
                    TrainsManagerInterface.Instance.LevelTrainEvent(false, false, TargetLevel);
                }
            }
            else
            {
                // Free trains skip the level and purchase checks.
                CheckAllParams();
            }
        }
    }

    public void CheckAllParams() //  Окно с проверкой состояния поезда:
    {
        // Limited trains pass 999 as the level, which hides the lock window; Access follows
        // whether sales are currently on.
        if (LimitedTrain)
        {
            if (SalesManager.Instance.showSales == false)
            {
                TrainsManagerInterface.Instance.LevelTrainEvent(false, false, 999);
            }
            else
            {
                TrainsManagerInterface.Instance.LevelTrainEvent(false, true, 999);
            }
        }
        else if (Stats.RepairProccess(NameTrain) == false)
        {
            CheckDamageTrain();
        }
        else
        {
            // A repair is already running, so the repair window and its timer are shown.
            TrainsManagerInterface.Instance.RepairTrainEvent(false, false, true);
            RepairManager.Instance.OpenTimer();
        }

    }

    public void CheckDamageTrain() //  Проверка повреждения поезда:
    {
        // Example: with MaxDamageTrain 50, damage 60 needs a full repair, 20 needs a partial one,
        // and 0 with no damaged flag grants access.
        if (Stats.GetDamageTrain(NameTrain) > 0f) //  Есть повреждения:
        {
            if (Stats.GetDamageTrain(NameTrain) >= TrainsManagerInterface.Instance.MaxDamageTrain)
            {
                // Нужно чинить полностью:
                TrainsManagerInterface.Instance.RepairTrainEvent(true, false, false);
            }
            else
            {
                // Нужно чинить немного:
                TrainsManagerInterface.Instance.RepairTrainEvent(false, true, false);
            }
        }
        else if (Stats.GetDamaged(NameTrain) == false)
        {
            // Открыть поезд окончательно как ремонтный:
            TrainsManagerInterface.Instance.LevelTrainEvent(false, true, TargetLevel);
        }
        else
        {
            // Нужно чинить полностью:
            TrainsManagerInterface.Instance.RepairTrainEvent(true, false, false);
        }
    }
}
