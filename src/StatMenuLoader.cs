/*
 * Holds references to the statistics menu's texts and images and a transfer-state selector; the
 * only behaviour here is a CDebug message each time the component is enabled or disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatMenuLoader : MonoBehaviour
{
    [Header("UI:")]
    [Space(10)]
    public Text PassangersUI;
    public Text TicketsUI;
    public Text TripsUI;

    [Space(10)]

    public Text MainLevel;
    public Text CurrentPoints;
    public Text TargetPoints;
    public Text CurrentRank;
    public Text NextRank;
    public Image[] PlayerImage;
    public Image FillLevel;

    [Header("States Status:")]
    [Space(10)]
    public transferState state;

    bool activated = false;
    void Start()
    {

    }

    void Update()
    {
     
    }

    public void StartCounters()
    {

    }

    void OnEnable()
    {
        CDebug.Log("включили");
        
    }

    void OnDisable()
    {
        CDebug.Log("выключили");
    }

    /// <summary>
    /// The values are set explicitly: tickets is 0, passangers 1 and none 2.
    /// </summary>
    public enum transferState
    {
        tickets=0, passangers = 1, none = 2
    };
}
