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

	/// <summary>
	/// Waits until Train.player exists, then wires the button once.
	/// </summary>
	private void FixedUpdate()
	{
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
			Train.player.trainUserController.guiCam = base.gameObject;
			Train.player.trainUserController.guiCam.SetActive(true);
			button = GetComponent<Button>();
			// Registered as an anonymous delegate. The matching RemoveListener builds a different
			// delegate instance.
			button.onClick.AddListener(delegate
			{
				Train.player.trainUserController.ChangeCam();
			});
			// Initial camera state event fired with false.
			TrainUserControls.evtCam.Invoke(false);
		}
	}

	private void OnDestroy()
	{
		button.onClick.RemoveListener(delegate
		{
			Train.player.trainUserController.ChangeCam();
		});
	}
}
