/*
 * Links the throttle slider to the player train. Each physics step it shows the recommended speed
 * as a label and a slider value. In VR speed mode it copies the VR helper's auto speed into the
 * train's vertical input. While the game lets the train move, the slider mirrors vertical;
 * otherwise both are zeroed and movement is blocked. OnChange writes a user's slider change back
 * to vertical and raises OnChanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Управляет скоростью и связанными с неё объектами.
/// </summary>
public class UISpeedLeveler : MonoBehaviour
{
    #region Fields
    public static bool autobotMode = false;
    public static bool VRSpeedMode = false;
    public delegate void ChangeSpeed();
    /// <summary>
    /// Starts with an empty delegate, so OnChanged() can be raised without a null check.
    /// </summary>
    public static event ChangeSpeed OnChanged = delegate { };
    public Text maxSpeedLabel;
    public Text recomendedSpeedLabel;
    public Slider recomendedSlider;
    public GameObject StandartSliderRoot;
    public Slider slider;
    public static float valueRecommend;
    private bool tick = true;
    #endregion

    private void Start()
    {
        VRSpeedMode = false;
    }

    void FixedUpdate()
    {
        recomendedSpeedLabel.text = Mathf.RoundToInt((TrainSpeedControlManager.Instance.speedRecomendation * 3.6f) / (UISpeedometer.Instance.KoefSpeed)).ToString();
        recomendedSlider.value = MpsToSliderValue(TrainSpeedControlManager.Instance.speedRecomendation);
        if (VRSpeedMode)
        {
            valueRecommend = MpsToSliderValue(TrainSpeedControlManager.Instance.speedRecomendation);
            Train.player.trainUserController.vertical = VRTrainHelper.Instance.autoSpeed;
            maxSpeedLabel.text = Mathf.RoundToInt((Train.player.trainController.speed *3.6f) / (UISpeedometer.Instance.KoefSpeed)).ToString();
        }
        if (GameController.Instance.moveTrain)
        {
            slider.value = Train.player.trainUserController.vertical;
            
        }
        else
        {
            slider.value = 0.0f;
            Train.player.trainUserController.vertical = 0.0f;
            Train.player.canMove = false;
        }     
    }

    /// <summary>
    /// Fraction of the train's maxSpeed; for example, a recommendation of 10 with maxSpeed 20 gives
    /// 0.5.
    /// </summary>
    private float MpsToSliderValue(float i)
    {
        return i/Train.player.trainController.maxSpeed;
    }

    public void OnChange()
    {
        if(GameController.Instance.moveTrain && StandartSliderRoot.activeSelf)
        {
            if (Train.player.canMove)
            {
                // Moving off from zero plays the brake and pneumatic sounds. tick blocks repeats
                // until Reset runs four seconds later, and CancelInvoke restarts that wait.
                if (Train.player.trainUserController.vertical == 0 && tick)
                {
                    tick = false;
                    SoundPlayer.Instance.Play("break2", 0.6f);
                    SoundPlayer.Instance.Play("StartPneumo", 0.5f);
                    CancelInvoke("Reset");
                    Invoke("Reset", 4f);
                }
                Train.player.trainUserController.vertical = slider.value;
                OnChanged();
            }
        }

    }
    
    private void Reset()
	{
        tick = true;
	}
}
