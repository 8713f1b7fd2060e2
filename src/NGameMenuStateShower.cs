/*
 * Restores normal time scale whenever the component is disabled. Each frame it checks for Escape
 * only in the chosen menu state, while the game is not finished and the end window is hidden.
 */
using UnityEngine;

public class NGameMenuStateShower : MonoBehaviour
{
	public NGameMenu.NGameMenuState showOnlyOn;
	public GameObject objects;

	public GameObject EndWindow;

	SignalWindow signalWindow;
	
	void Start ()
	{
		 signalWindow = GetComponent<SignalWindow>();
	}
	

	void OnEnable ()
	{
		
	}

	void OnDisable()
	{
		Time.timeScale = 1f;
	}
	
	void Update ()
	{
		if( NGameMenu.Instance.State == showOnlyOn && !GameController.Instance.FinishStatus && !EndWindow.activeSelf)
		{
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{

			}
		}
	}
}
