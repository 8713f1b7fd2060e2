/*
 * Each physics step, shows the door control only while the train is stopped at a station, doors
 * are not locked and enableDoors is set. It offers open when the doors are shut and close when
 * they are open.
 */
using UnityEngine;

/// <summary>
/// Управляет какой кнопкой является текущая
/// </summary>
public class UIDoorsButton : MonoBehaviour
{
    public GameObject MainContainer;
    public GameObject open;
    public GameObject close;

    public static bool lockedDoors;
    public static bool enableDoors = false;
    void Start()
    {
        // lockedDoors is shared by all instances; Start clears any lock left over from before.
        lockedDoors = false;
    }

    void FixedUpdate()
    {
        if (Train.player.currentStation && GameController.Instance.IsTrainStopped)
        {
            if (!lockedDoors)
            {
                // With enableDoors false, the container keeps whatever active state it already
                // had.
                if (enableDoors)
                {
                    MainContainer.SetActive(true);
                    if (open && close)
                    {
                        bool isOpen = DoorsController.Instance.isOpenDoors();
                        open.SetActive(!isOpen);
                        close.SetActive(isOpen);
                    }
                }           
            }
            else
                MainContainer.SetActive(false);
        }
        else
            MainContainer.SetActive(false);
    }
}
