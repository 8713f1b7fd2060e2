/*
 * Keeps one scene-wide register of train doors and opens, closes and queries them by side.
 * UpdateDoors gathers the left and right doors of every train into two lists, which the other
 * methods read. While the component is enabled, the "TrainStarted" event closes both sides. A door
 * counts as open when its state is above 0.9 and as closed when it is at most 0.1.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorsController : MonoBehaviour {
    static DoorsController _instance;
    public static DoorsController Instance
    {
        get
        {
            // Lazily finds an existing controller, or creates one on a new object named
            // _DoorsController, so the getter never returns null.
            if (_instance)
                return _instance;

            DoorsController search = FindObjectOfType<DoorsController>();

            if (search)
            {
                _instance = search;
            } else
            {
                _instance = Utils.CreateEmpty(null).gameObject.AddComponent<DoorsController>();
                _instance.name = "_DoorsController";
            }
            return _instance;
        }
    }

    public List<Doors> leftDoors, rightDoors;

    void Awake()
    {
        // The getter resolves first, so any later controller is the extra one. Only its component
        // is destroyed, not its GameObject.
        if (Instance != this)
        {
            Debug.LogError("There is more than 1 DoorsControllers on scene!!!");
            Destroy(this);
        }
    }

    void OnEnable()
    {
        EventAgregator.AddListener("TrainStarted", CloseDoors);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("TrainStarted", CloseDoors);
    }

    /// <summary>
    /// Appends without clearing the lists, so each call adds every train's doors again.
    /// </summary>
    public void UpdateDoors()
    {
        foreach (Train train in GameController.Instance.trains)
        {
            leftDoors.AddRange(train.leftDoors);
            rightDoors.AddRange(train.rightDoors);
        }
    }

    public void OpenLeftDoors()
    {
        SwitchDoors(leftDoors.ToArray(), true);
    }

    public void OpenRightDoors()
    {
        SwitchDoors(rightDoors.ToArray(), true);
    }

    public void CloseDoors()
    {
        SwitchDoors(leftDoors.ToArray(), false);
        SwitchDoors(rightDoors.ToArray(), false);
    }

    void SwitchDoors(Doors[] doors, bool state)
    {
        for (int i = 0; i < doors.Length; i++)
        {
            if (state)
            {
                doors[i].Open();
            }
            else
            {
                doors[i].Close();
            }
        }
    }

    public bool isOpenDoors(Doors[] doors)
    {
        for (int i = 0; i < doors.Length; i++)
        {
            // A door at exactly 0.9 counts as not open. An empty array returns true.
            if (doors[i].state <= 0.9f)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True only when both sides are fully closed; an empty side counts as closed.
    /// </summary>
    public bool isClosedDoors()
    {
        return isClosedDoors(leftDoors.ToArray()) && isClosedDoors(rightDoors.ToArray());
    }

    public bool isClosedDoors(Doors[] doors)
    {
        for (int i = 0; i < doors.Length; i++)
        {
            // A door at exactly 0.1 still counts as closed. Any one door above that makes the
            // whole set not closed.
            if (doors[i].state > 0.1f)
            {
                return false;
            }
        }
        return true;
    }

    public bool isLeftDoorsOpen()
    {
        foreach (Doors door in leftDoors)
        {
            if (door.state <= 0.9f)
            {
                return false;
            }
        }
        return true;
    }

    public bool isRightDoorsOpen()
    {
        foreach (Doors door in rightDoors)
        {
            if (door.state <= 0.9f)
            {
                return false;
            }
        }
        return true;
    }

    public bool isOpenDoors()
    {
        // True when either side is fully open, for example left all above 0.9 and right all shut.
        // An empty side alone also makes this true.
        return isOpenDoors(leftDoors.ToArray()) || isOpenDoors(rightDoors.ToArray());
    }

    public float GetMinimumDoorState()
    {
        // Left states fill the front of the array, and right states follow from offset
        // leftDoors.Count. With 2 left and 3 right doors, right door 0 lands at index 2.
        float[] curs = new float[leftDoors.Count + rightDoors.Count];
        for (int i = 0; i < leftDoors.Count; i++)
        {
            curs[i] = leftDoors[i].state;
        }
        for (int i = 0; i < rightDoors.Count; i++)
        {
            curs[leftDoors.Count + i] = rightDoors[i].state;
        }
        // With no doors at all the array is empty, and Mathf.Min then returns 0, as Mathf.Max
        // below does.
        return Mathf.Min(curs);
    }
    public float GetMaximumDoorState()
    {
        float[] curs = new float[leftDoors.Count + rightDoors.Count];
        for (int i = 0; i < leftDoors.Count; i++)
        {
            curs[i] = leftDoors[i].state;
        }
        for (int i = 0; i < rightDoors.Count; i++)
        {
            curs[leftDoors.Count + i] = rightDoors[i].state;
        }
        return Mathf.Max(curs);
    }
}
