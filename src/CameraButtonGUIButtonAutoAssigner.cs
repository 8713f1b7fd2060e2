/*
 * Toggles the player train's doors from a UI action and plays a click.
 */
using UnityEngine;

public class CameraButtonGUIButtonAutoAssigner : MonoBehaviour
{
	public void DoorsAction()
	{
		Train.player.trainUserController.SwitchDoors();
		SoundPlayer.Instance.PlayClick();
	}
}
