/*
 * Keeps the in-game navigation history as a list of page ids; the last entry is the current page,
 * and startState is added on enable. Escape, whether from the key or from EscBtn, switches between
 * Game and Pause by replacing the top entry and raising the matching event. Pausing happens only
 * when PauseCostyl allows it. On any other page the top entry is popped, and an argument of 1
 * first raises the id beneath it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateGameMenu : MonoBehaviour
{
    public List<string> HistoryPages = new List<string>();
    public static StateGameMenu Instance;
    public string startState = "Game";

    public string curentState
    {
        get
        {
            // Reading this needs at least one entry; each OnEnable appends startState again.
            return HistoryPages[HistoryPages.Count - 1];
        }

    }

    void OnEnable()
    {
        Instance = this;
        HistoryPages.Add(startState);
    }

    void OnDisable()
    {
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
        // An unboxing cast, so the argument must be a boxed int.
        int i = (int)param;
        if (curentState == "Game")
        {
            if (PauseCostyl.Instance.CheckStatus())
            {
                HistoryPages.RemoveAt(HistoryPages.Count - 1);
                EventAgregator.Invoke("Pause");
                ChangeState("Pause");
            }
        }
        else if (curentState == "Pause")
        {
            HistoryPages.RemoveAt(HistoryPages.Count - 1);
            EventAgregator.Invoke("Game");
            ChangeState("Game");
            // Returning from pause locks the cursor again.
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            if (i == 1)
            {
                // Needs at least two entries, because it reads the page that becomes current after
                // the pop.
                EventAgregator.Invoke(HistoryPages[HistoryPages.Count - 2]);
            }
            HistoryPages.RemoveAt(HistoryPages.Count - 1);
        }
    }


}
