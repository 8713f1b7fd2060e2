/*
 * Rotates the speed lever to follow the active control. UISpeedLeveler changes move it by the
 * player's vertical input when the speed type is StandartSpeed. FixedSlider changes move it by the
 * slider value when the type is GradSpeed.
 */
using UnityEngine;

public class SpeedHandle : MonoBehaviour {

	public Transform HandleSpeed;
	public float StartHandle;
	public float EndHandle;
	public Vector3 InputAxis;

	public SpeedHandle () {}

	void OnEnable () {
        // Subscribing on enable and removing on disable stops the static events from reaching a
        // disabled handle.
        UISpeedLeveler.OnChanged += SpeedChanged;
        FixedSlider.OnChanged += SpeedChangedGrad;
    }

	void OnDisable () {
        UISpeedLeveler.OnChanged -= SpeedChanged;
        FixedSlider.OnChanged -= SpeedChangedGrad;
	}

	public void SpeedChanged(){
        if(Stats.GetTypeSpeed() == "StandartSpeed")
        {
            float angle = Mathf.LerpUnclamped(this.StartHandle, this.EndHandle, Train.player.trainUserController.vertical);
            Vector3 angleAxis = InputAxis * angle;
            HandleSpeed.transform.localRotation = Quaternion.Euler(angleAxis);
        }
	}

    public void SpeedChangedGrad()
    {
        if (Stats.GetTypeSpeed() == "GradSpeed")
        {
            float angle = Mathf.LerpUnclamped(this.StartHandle, this.EndHandle, FixedSlider.Instance.MainSlider.value);
            Vector3 angleAxis = InputAxis * angle;
            HandleSpeed.transform.localRotation = Quaternion.Euler(angleAxis);
        }
    }
}
