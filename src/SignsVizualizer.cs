/*
 * Updates the speed and station signs every physics step from TrainSpeedControlManager. While a
 * recommendation runs, one of the two station signs is shown and both speed signs are hidden.
 * Otherwise the fast or slow sign follows the current speed limit. The warning label then reads
 * warningLimit[1] when the fast sign is shown and warningLimit[0] otherwise.
 */
using UnityEngine;

public class SignsVizualizer : MonoBehaviour {
    public static SignsVizualizer Instance;
    public GameObject fast, slow, stationPrepare, stationStop;
    public UILabel warningSpeed;

    [HideInInspector]
    public string[] warningLimit = {"50","110"};

	void Awake () {
        Instance = this;
	}

    void FixedUpdate()
    {
        if (TrainSpeedControlManager.Instance.isRecomendating)
        {
            // stationP above 0.5 shows the prepare sign and 0.5 or less the stop sign, so exactly
            // one of the two is active.
            stationPrepare.SetActive(TrainSpeedControlManager.Instance.stationP > 0.5f ? true : false);
            stationStop.SetActive(TrainSpeedControlManager.Instance.stationP > 0.5f ? false : true);
            fast.SetActive(false);
            slow.SetActive(false);
        }
        else
        {
            stationPrepare.SetActive(false);
            stationStop.SetActive(false);
            fast.SetActive(TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.fast);
            slow.SetActive(TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.slow);
        }
        // Reads fast.activeSelf after it was set above, so the label follows this step's choice.
        // During a recommendation it shows warningLimit[0].
        if (fast.activeSelf)
        {
            warningSpeed.text = warningLimit[1];
        }
        else
        {
            warningSpeed.text = warningLimit[0];
        }
    }
}
