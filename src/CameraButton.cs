/*
 * Keeps the most recently awakened instance as a static access point. A click asks the player
 * train's controls to change camera; ActivateBtn(true) hides the button and ActivateBtn(false)
 * shows it.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
	public static CameraButton Instance;

	public GameObject Button;

	private void Awake()
	{
		Instance = this;
	}

	public void ButtonClick()
	{
		Train.player.trainUserController.ChangeCam();
	}

	public void ActivateBtn(bool input)
	{
		Button.SetActive(!input);
	}
}
