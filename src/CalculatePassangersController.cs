/*
 * Counts passengers boarding and leaving while the doors are open and forwards each count with its
 * target to the view. Listeners are added on enable and removed on disable; OpenDoors shows the
 * view, and CloseDoors hides it and resets both counters and both targets.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculatePassangersController : MonoBehaviour
{
    /// <summary>
    /// Targets the view divides by; Deactivate zeroes them at each door closing, so values set for
    /// one stop do not carry over to the next.
    /// </summary>
    public int needEnterPassCount;
    public int needExitPassCount;

    private int passEnterNow = 0;
    private int passExitNow = 0;

    public CalculatePassangersView view;

     void OnEnable()
     {
        EventAgregator.AddListener(EventSignal.PassengerTick, PassangerEnter);
        EventAgregator.AddListener(EventSignal.PassangerExit, PassangerExit);
        EventAgregator.AddListener("OpenDoors", Activate);
        EventAgregator.AddListener("CloseDoors", Deactivate);
     }

     void OnDisable()
     {
         EventAgregator.RemoveListener(EventSignal.PassengerTick, PassangerEnter);
         EventAgregator.RemoveListener(EventSignal.PassangerExit, PassangerExit);
         EventAgregator.RemoveListener("OpenDoors", Activate);
         EventAgregator.RemoveListener("CloseDoors", Deactivate);
     }

    private void Activate()
    {
        view.Activate();
    }

    private void Deactivate()
    {
        view.Deactivate(); needEnterPassCount = 0;
        needExitPassCount = 0;

        passEnterNow = 0;
        passExitNow = 0;
    }

    private void PassangerEnter()
    {
        passEnterNow++;
        view.UpdateNeedPassEnter(needEnterPassCount, passEnterNow);
    }

    private void PassangerExit()
    {
        passExitNow++;
        view.UpdateNeedPassExit(needExitPassCount, passExitNow);
    }
}
