/*
 * Runs the tutorial steps in states one after another, starting at the index in curentState. Each
 * step is activated and given NextState as its finish callback, so ending a step starts the next.
 * Running past the last step logs an error.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public int curentState;
    public List<baseTutorial> states= new List<baseTutorial>();
    public static TutorialController Instance;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        states[curentState].Activate();
        states[curentState].onDeactivated = NextState;
    }

    public void NextState()
    {
       
        curentState++;
        // Example: with 3 states the index goes 0, 1, 2. When the third step finishes it becomes
        // 3, which equals Count, so the error is logged.
        if (curentState != states.Count)
        {
            states[curentState].Activate();
            states[curentState].onDeactivated = NextState;
        }
        else
        {
                Debug.LogError("Кончились стэйты");
        }
    }
}
