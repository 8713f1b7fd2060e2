/*
 * Shows a warning icon and localized text in the first of two windows that is not active. When
 * both windows are active, the warning is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningWindow : MonoBehaviour
{
	public static WarningWindow Instance;

	public GameObject[] WarningWindows;

	public Image[] Icns;
	public Text[] Descriptions;

	public bool WarningShow;

	public Sprite[] IcnWarnings;

	/// <summary>
	/// Instance is set in Start, so calls made before then find it null.
	/// </summary>
	void Start()
	{
		Instance = this;
	}

	public void SetWarning(int numWarning)
	{
		string temp = string.Empty;

		// Codes 0–4 pick the text, and numWarning also indexes IcnWarnings directly. Any other
		// code leaves the text empty.
		switch (numWarning)
		{
			case 0: temp = Localizator.GetString("SpeedTick");
				break;

			case 1:
				temp = Localizator.GetString("StationMiss");
				break;

			case 2:
				temp = Localizator.GetString("WrongStopStation");
				break;

			case 3:
				temp = Localizator.GetString("NervousSpeed");
				break;

			case 4:
				temp = Localizator.GetString("StopTunnel");
				break;
		}

		if (!WarningWindows[0].activeSelf)
		{
			SetWindow(IcnWarnings[numWarning], temp, 0);
		}
		else if (!WarningWindows[1].activeSelf)
		{
			SetWindow(IcnWarnings[numWarning], temp, 1);
		}
	}

	void SetWindow(Sprite inputImage, string inputText, int numWindow)
	{
		Icns[numWindow].sprite = inputImage;
		Descriptions[numWindow].text = inputText;

		WarningWindows[numWindow].SetActive(true);
	}
}
