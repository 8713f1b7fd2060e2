/*
 * While the menu state is Normal, mirrors speed/maxSpeed on the recommend slider and tints it by
 * comparing it with the control slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrainSpeedSlider : MonoBehaviour {

	public Slider controlSlider;
	[Header("RecommendSLider")]
	public Slider slider;

	public Image texture;
	public Color32 green, red, pale;

	private float val;

	// Update is called once per frame
	void Update () {
		if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal){

			val = Train.player.trainController.speed/Train.player.trainController.maxSpeed; 
			
			slider.value = val;

			// A ±0.05 band counts as a match. With control at 0.6, a speed of 0.5 is green and a
			// speed of 0.7 is red.
			if(controlSlider.value-0.05f > slider.value) texture.color = green;
			else if(controlSlider.value+0.05f < slider.value) texture.color = red;
			else texture.color = pale;
		}
	}
}
