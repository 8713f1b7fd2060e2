/*
 * Each frame, unless BrakeTrain is stopping the train, sends both slider values as events and
 * combines throttle and brake into one value written to the player train's vertical input.
 */
using UnityEngine;

public class TwoHandleControlls : MonoBehaviour
{
    float finalSliderValue;
    public UnityEngine.UI.Slider speedSlider;
    public UnityEngine.UI.Slider breakSlider;
    
    void Mix(float speed, float _break)
    {
        // The base is the current speed's share of maxSpeed, scaled by 0.9; for example, speed 50
        // of 100 gives 0.45.
        var configSpeed = Mathf.InverseLerp(0f, Train.player.trainController.maxSpeed, Train.player.trainController.speed * 0.9f);
        
        if (speed > _break)
        {
            // The larger slider pulls from half the base toward 1 by the gap between the sliders.
            // For example, base 0.45, speed 0.6 and brake 0.2 give Lerp(0.225, 1, 0.4) = 0.535.
            finalSliderValue = Mathf.Lerp(configSpeed * 0.5f, 1, Mathf.Abs(speed - _break));
        }
        else if (speed == 0 && _break == 0)
        {
            finalSliderValue = configSpeed;
        }
        else
        {
            // Equal nonzero sliders also land here with weight 0, which gives half the base.
            finalSliderValue = Mathf.Lerp(configSpeed * 0.5f, 0, Mathf.Abs(speed - _break));
        }

        Train.player.trainUserController.vertical = finalSliderValue;
    }

    void Update()
    {
        if(BrakeTrain.Instance.stopping)
        {
            return;
        }

        EventAgregator.Invoke(EventSignal.SpeedSliderChange, speedSlider.value);
        EventAgregator.Invoke(EventSignal.BreakSliderChange, breakSlider.value);
        Mix(speedSlider.value, breakSlider.value);
    }
}
