/*
 * Holds the color editor's widgets and wires them to callbacks passed in by the controller; it
 * keeps no editing state of its own. Each AddListener method clears a button's listeners before
 * adding one, so repeated wiring leaves a single handler. Slot and mask buttons copy their index
 * into a local, so each click passes its own number. Slot previews are read by position among each
 * slot button's Images: the second marks the selection and the third shows the slot color.
 * Disabling the object raises onDisable, which the controller uses to revert unsaved edits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorChangerView : MonoBehaviour
{
	public Button openColorButton;

	public CUIColorPicker colorPicker;

	public Button buttonMainColor;

	public Button buttonLineColor;

	public Button buttonSave;

	public Button buttonDisable;

	public Button buttonReset;

	public List<Button> buttonSlots = new List<Button>();

	public List<Button> buttonsMask = new List<Button>();

	public GameObject lockedColored;

	public Sprite standartColorSprite;


	public GameObject ColorParticle;

	public TrainColorShare shareController;

	public void ActivateSaveButton(bool activate)
	{
		// Save and reset replace the close button while there is an unsaved change.
		buttonSave.gameObject.SetActive(activate);
		buttonReset.gameObject.SetActive(activate);

		buttonDisable.gameObject.SetActive(!activate);
	}

	private void OnEnable()
	{
	}
	public Action onDisable;
	private void OnDisable()
	{
		// onDisable has no default value, so it must be set before the object is first disabled.
		onDisable();
	}

	public void Activate(Action InitTrainColor)
	{
		gameObject.SetActive(true);
		InitTrainColor();
		buttonReset.onClick.AddListener(onResetClick);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);

		// Slot and mask buttons lose their listeners here; InitTrainColor adds them again.
		for (int i = 0; i < buttonSlots.Count; i++)
		{
			buttonSlots[i].onClick.RemoveAllListeners();
		}
		for (int i = 0; i < buttonsMask.Count; i++)
		{
			buttonsMask[i].onClick.RemoveAllListeners();
		}
	}
    public UnityEngine.Events.UnityAction onResetClick = () => { };

    public void AddListenerForOpenSlots(Action<int> OpenSlot)
	{
		for (int i = 0; i < buttonSlots.Count; i++)
		{
			// Copying i into temp gives each lambda its own index; capturing i directly would pass
			// the value i has after the loop.
			int temp = i;
			buttonSlots[i].onClick.RemoveAllListeners();
			buttonSlots[i].onClick.AddListener(() => { OpenSlot(temp); });
		}
	}

	public void AddListenerForChangeMask(Action<int> ChangeMask, TrainColor trainColor)
	{
		for (int i = 0; i < buttonsMask.Count; i++)
		{
			// Buttons beyond the train's mask count are hidden; with 2 masks and 4 buttons,
			// buttons 2 and 3 become inactive.
			if (trainColor.masks.Length > i)
			{
				int temp = i;
				buttonsMask[i].gameObject.SetActive(true);
				buttonsMask[i].onClick.RemoveAllListeners();
				buttonsMask[i].onClick.AddListener(() => { ChangeMask(temp); });
			}
			else
			{
				buttonsMask[i].gameObject.SetActive(false);
			}
		}
	}

	public void AddListenerForMainColorClick(Action MainColorClick)
	{
		buttonMainColor.onClick.RemoveAllListeners();
		buttonMainColor.onClick.AddListener(() =>
		{
			MainColorClick();
			// Marks the chosen tab: its Image shows and its label turns black, while the other
			// tab's Image hides and its label turns white.
			buttonMainColor.GetComponent<Image>().enabled = true;
			buttonLineColor.GetComponent<Image>().enabled = false;
			buttonLineColor.GetComponentInChildren<Text>().color = Color.white;
			buttonMainColor.GetComponentInChildren<Text>().color = Color.black;
		});
	}

	public void AddListenerForLineColorClick(Action LineColorClick)
	{
		buttonLineColor.onClick.RemoveAllListeners();
		buttonLineColor.onClick.AddListener(() =>
		{
			LineColorClick();
			buttonLineColor.GetComponent<Image>().enabled = true;
			buttonMainColor.GetComponent<Image>().enabled = false;
			buttonLineColor.GetComponentInChildren<Text>().color = Color.black;
			buttonMainColor.GetComponentInChildren<Text>().color = Color.white;
		});
	}

	public void AddListenerForSaveClick(Action SaveClick)
	{
		buttonSave.onClick.RemoveAllListeners();
		buttonSave.onClick.AddListener(() =>
		{
			SaveClick();
		});
	}

	public void UpdateSlotsImages(TrainColor trainColor)
	{
		List<Image> temp = new List<Image>();
		// The loop runs over masks but indexes buttonSlots and savedSlots, so both need at least
		// as many entries as masks.
		for (int i = 0; i < trainColor.masks.Length; i++)
		{
			// The list overload refills temp with the button's own Image and its children's in
			// hierarchy order; index 2 is the third one.
			buttonSlots[i].GetComponentsInChildren<Image>(temp);
			if (trainColor.masks[i].colored)
			{
				// A colorable slot shows its saved base color on the plain sprite; any other slot
				// shows the mask's own slot image untinted.
				temp[2].color = trainColor.savedSlots[i].baseColor;
				temp[2].sprite = standartColorSprite;
			}
			else
			{
				temp[2].color = new Color(1f, 1f, 1f);
				temp[2].sprite = trainColor.masks[i].notColoredSlotImage;
			}
		}
	}

	public void ClickChange(int slotNum)
	{
		List<Image> tempList = new List<Image>();
		for (int i = 0; i < buttonSlots.Count; i++)
		{
			if (i != slotNum)
			{
				buttonSlots[i].GetComponentsInChildren<Image>(tempList);
				tempList[1].enabled = false;
			}
			else
			{
				buttonSlots[i].GetComponentsInChildren<Image>(tempList);
				tempList[1].enabled = true;
			}

			// If any channel of the slot color is above the threshold, the selection mark is gray;
			// otherwise it is white.
			if (tempList[2].color.r > 0.7843137f || tempList[2].color.g > 0.7843137f || tempList[2].color.b > 0.7843137f)
			{
				tempList[1].color = new Color(0.5f, 0.5f, 0.5f);
			}
			else
			{
				tempList[1].color = new Color(1f, 1f, 1f);
			}
		}
	}

	public void StandartColor(Image image)
	{
		colorPicker.Color = image.color;
	}

	public void SetEffect(Color color1, Color color2)
	{
		if (ColorParticle != null)
		{
			ColorParticle.SetActive(true);
			var particle = ColorParticle.GetComponent<ParticleSystem>();
			var main = particle.main;
			// A white start color leaves the tint to the gradient set below.
			main.startColor = new ParticleSystem.MinMaxGradient(new Color32(255, 255, 255, 255));
			var col = particle.colorOverLifetime;
			col.enabled = true;

			//Создаем градиент на основе 2 выбранных цветов для партикла цвета после сохранения в слот.
			Gradient grad = new Gradient();
			// Keeps the existing alpha keys and replaces only the color keys, fading from the base
			// color at birth to the line color at the end of life.
			grad.SetKeys(
				new GradientColorKey[] {new GradientColorKey(color1, 0.0f), new GradientColorKey(color2, 1.0f) },
				particle.colorOverLifetime.color.gradient.alphaKeys
		); 
			col.color = grad;
		
			particle.Play();
        }
		
	}
}
