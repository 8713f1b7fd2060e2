/*
 * Keeps the main-menu navigation history as a list of page ids; the last entry is the current
 * page, and startState is added on enable. ChangeState pushes a page, and EscBtn pops one. EscBtn
 * runs from the Escape key or from an EscapeSignal event, whose listener is added in OnEnable and
 * removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;


public class StateMenu : MonoBehaviour
{
    public List<string> HistoryPages = new List<string>();
    public static StateMenu Instance;
    public string startState = "MainMenu";

    public string curentState
    {
        get
        {
            return HistoryPages[HistoryPages.Count - 1];
        }

    }

    void OnEnable()
    {
        Instance = this;
        EventAgregator.AddListener("EscapeSignal", EscBtn);
        HistoryPages.Add(startState);

    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("EscapeSignal", EscBtn);
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EscBtn(1);
        }
    }

    public void ChangeState(string param)
    {
        HistoryPages.Add(param);
    }

    public void EscBtn(object param)
    {
        // An unboxing cast, so the event argument must be a boxed int.
        int i = (int)param;
        // The bottom entry is never popped; at the root, a back step re-raises startState so that
        // window is shown again.
        if(HistoryPages.Count > 1)
        {
            if (i == 1)
            {
                EventAgregator.Invoke(HistoryPages[HistoryPages.Count - 2]);
            }
            HistoryPages.RemoveAt(HistoryPages.Count - 1);
        }
        else
        {
            EventAgregator.Invoke(startState);
        }
    }

    
}
