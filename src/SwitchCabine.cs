/*
 * Turns UI button presses into three static events that CabineInside listens to. 0.4 s after
 * start, it hides the light buttons for any train named in TrWithoutLight. Each event starts with
 * an empty handler, so raising one with no listeners does not throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchCabine : MonoBehaviour
{
	public delegate void LightCabine();

	public delegate void LightTrain();

	public delegate void StartLight();

	public static SwitchCabine Instance;

	[Header("На каких поездах мы отключаем панель:")]
	public string[] TrWithoutLight;

	public Image[] LightsBtns;

	public RectTransform BreakForceBtn;

	public static event LightCabine LightEvent = delegate
	{
	};

	public static event LightTrain CabineLEvent = delegate
	{
	};

	public static event StartLight StartEvent = delegate
	{
	};

	private void Start()
	{
		Instance = this;
		// CheckIdTrain reads Train.player, which must be set by the time this fires.
		Invoke("Re", 0.4f);
	}

	private void Re()
	{
		CheckIdTrain();
	}

	public void ActionLight()
	{
		SwitchCabine.LightEvent();
	}

	public void ActionCabineLight()
	{
		SwitchCabine.CabineLEvent();
	}

	public void StartLightCab()
	{
		SwitchCabine.StartEvent();
	}

	public void CheckIdTrain()
	{
		bool res = true;
		// An empty list leaves res true and the buttons shown. A match moves the brake button and
		// hides the light buttons.
		foreach (string trainName in TrWithoutLight)
		{
			if (trainName == Train.player.NameTrain)
			{
				DisableLight();
				res = false;
				break;
			}
			res = true;
		}
		SetBtns(res);
	}

	private void DisableLight()
	{
		BreakForceBtn.anchoredPosition = LightsBtns[1].rectTransform.anchoredPosition;
		// The button ends at the world position copied here, which overrides the anchored position
		// set on the line above.
		BreakForceBtn.transform.position = new Vector3(LightsBtns[1].rectTransform.transform.position.x, LightsBtns[1].rectTransform.transform.position.y, LightsBtns[1].rectTransform.transform.position.z);
	}

	private void SetBtns(bool res)
	{
		foreach (Image image in LightsBtns)
		{
			image.enabled = res;
			// Turning off raycastTarget as well stops hidden buttons from taking clicks.
			image.raycastTarget = res;
		}
	}
}
