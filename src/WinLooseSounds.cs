/*
 * Each frame, activates the win or loss sound object only while the menu state matches that
 * outcome.
 */
using UnityEngine;

public class WinLooseSounds : MonoBehaviour
{
	public AudioSource win;

	public AudioSource loose;

	private void Start()
	{
	}

	private void Update()
	{
		win.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win);
		loose.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss);
	}
}
