/*
 * Holds a global instance set in Awake. CheckStatus returns false while any object in
 * OtherFinalWindows is active, and true otherwise.
 */
using UnityEngine;

public class PauseCostyl : MonoBehaviour
{
    public static PauseCostyl Instance;
    public GameObject[] PauseWindows;
    public GameObject[] OtherFinalWindows;

    bool accessShow = true;

    void Awake()
    {
        Instance = this;
    }

    public bool CheckStatus()
    {
        // Reset on every call so that an earlier false result does not carry over.
        accessShow = true;
        foreach (var item in OtherFinalWindows)
        {
            if (item.activeSelf) accessShow = false;
        }
        
        return accessShow;
    }
}
