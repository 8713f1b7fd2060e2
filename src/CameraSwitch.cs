/*
 * Polls on each physics step until the player train exists, then runs a one-time setup. The setup
 * hands this GameObject to the train's controls as guiCam and shows it, hooks the button's click
 * to a camera change, and raises evtCam with false.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
	private bool assigned;

	private Button button;

	private bool activate;

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		// The assigned flag limits the setup to a single run.
		if (Train.player && !assigned)
		{
			assigned = true;
			if (Train.player.currentStation != null)
			{
				activate = false;
			}
			else
			{
				activate = true;
			}
			Train.player.trainUserController.guiCam = gameObject;
			Train.player.trainUserController.guiCam.SetActive(true);
			button = GetComponent<Button>();
			button.onClick.AddListener(ChangeCam);
			TrainUserControls.evtCam.Invoke(false);
		}
	}

	private void ChangeCam()
	{
		Train.player.trainUserController.ChangeCam();
	}

	private void OnDestroy()
	{
		// The button is set only once the player's train appeared.
		if (button)
		{
			button.onClick.RemoveListener(ChangeCam);
		}
	}
}
