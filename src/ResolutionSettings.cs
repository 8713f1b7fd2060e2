/*
 * Lets the player pick a screen resolution with a revert timer. Start copies Screen.resolutions
 * and fills the dropdown. A dropdown change applies the mode at once and starts a ten-second
 * countdown. The choice is stored in PlayerPrefs only by ApplyResolution; Escape while a change is
 * pending, or the countdown running out, returns to the stored index.
 */
using System.Collections;
using InfoBox;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionSettings : MonoBehaviour 
{
	[SerializeField] Dropdown dropdown;
	[SerializeField] Text warningTimer;
	[SerializeField] Button cancelResolutionBtn;

	[System.Serializable]
	struct Resolution_t
	{
		public int H;
		public int W;
		public int Hz;
	}

	Resolution_t[] m_AvaliableResolutions;

	bool changes;

	/// <summary>
	/// Dropdown index of the stored mode; with nothing stored, it is the last entry of
	/// Screen.resolutions.
	/// </summary>
	static int ScreenResolution
	{
		get
		{
			return PlayerPrefs.GetInt("ScreenResolutionPrefs",Screen.resolutions.Length-1);
		}
		set
		{
			PlayerPrefs.SetInt("ScreenResolutionPrefs",value);
		}
	}


	private void Start () 
	{
		m_AvaliableResolutions = new Resolution_t[Screen.resolutions.Length];
		for (int i = 0; i < m_AvaliableResolutions.Length; i++)
		{
			m_AvaliableResolutions[i].H = Screen.resolutions[i].height;
			m_AvaliableResolutions[i].W = Screen.resolutions[i].width;
			m_AvaliableResolutions[i].Hz = Screen.resolutions[i].refreshRate;
		}
		StartCoroutine(InitDropdown(0));
	}

	void Update()
	{
		if(changes == true)
		{
			if(Input.GetKeyDown(KeyCode.Escape)){
				CancelResolution();
			}
		}
	}

	void OnEnable()
	{
	}

	IEnumerator InitDropdown(int waitTime)
	{
		yield return new WaitForSecondsRealtime(waitTime);
		// Options are appended, so their indices match m_AvaliableResolutions only when the
		// dropdown starts empty. A mode with refresh rate 60 reads "1920x1080 60Hz"; one with rate
		// 0 leaves out the rate.
		foreach(var res in m_AvaliableResolutions)
		{
			if(res.Hz == 0)
				dropdown.options.Add(new Dropdown.OptionData(res.W+"x"+res.H));
			else	
				dropdown.options.Add(new Dropdown.OptionData(res.W+"x"+res.H+" "+ res.Hz +"Hz"));
		}
    	// Listeners are removed while the stored value is set, so the assignment does not trigger
    	// ChangeResolution; they are added back afterwards.
    	dropdown.onValueChanged.RemoveAllListeners();
		dropdown.value = ScreenResolution;
		DropDownAddListener();
	}
	
	public void ApplyResolution()
	{
		ScreenResolution = dropdown.value;
		changes = false;
		// Stops the countdown so it cannot revert the applied mode.
		StopAllCoroutines();
	}

	public void CancelResolution()
	{
		Screen.SetResolution(m_AvaliableResolutions[ScreenResolution].W,m_AvaliableResolutions[ScreenResolution].H,true);
    	dropdown.onValueChanged.RemoveAllListeners();
		dropdown.value = ScreenResolution;
		DropDownAddListener();
		StopAllCoroutines();
		changes = false;
	}

	public void ChangeResolution()
	{
		Screen.SetResolution(m_AvaliableResolutions[dropdown.value].W,m_AvaliableResolutions[dropdown.value].H,true);
		changes = true;
		StartCoroutine(CancelTimer());
	}
	
	IEnumerator CancelTimer()
	{
		int i = 0;
		while(i<10)
		{
			warningTimer.text = string.Format(Localizator.Localize("[ss_savechanges1]"), 10-i);
			yield return new WaitForSecondsRealtime(1);
			i++;
		}
		// After the label counts 10 down to 1 in real seconds, the cancel button's click handlers
		// run as if it had been pressed.
		cancelResolutionBtn.onClick.Invoke();

	}

	void DropDownAddListener()
	{
		dropdown.onValueChanged.AddListener(arg0 => 
		{
            ChangeResolution();
            if (dropdown.GetComponent<SignalGameMenuWindow>())
            {
                dropdown.GetComponent<SignalGameMenuWindow>().ClickSignal();
            }
            else
            {
                dropdown.GetComponent<SignalWindow>().ClickSignal();
            }

        });	
	}
}
