/*
 * Runs the train color editor. It holds the current train's TrainColor, the open slot number and
 * that slot's TrainMaterial, and applies picker edits to the train as they happen. The "SetTrain"
 * event and SetTrainColor swap the train, and onTrainChanged then reruns InitTrainColor, which
 * opens the slot stored in Stats, refreshes the view and rewires its buttons. Picker edits set
 * isChanged, which shows save and reset and hides sharing. SaveClick charges 150 silver and writes
 * the slot, while OpenSlot, Reset and Deactivate reload the stored slots and drop unsaved edits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ColorChangerController : MonoBehaviour
{
	public static ColorChangerController Instance;
	[SerializeField] private ColorChangerView view;
	public bool isActive =false;
	[SerializeField] private TrainColor trainColor; //Цвет текущего поезда
	public TrainColor.TrainMaterial nowMaterial; //Текущий слот
	public int nowSlot;//Номер слота

	
	private bool _isChanged = false; //Менялся ли цвет
	/// <summary>
	/// The setter also switches the save and reset buttons against the close button and hides or
	/// shows the share panel, so assigning the same value still redoes those UI updates.
	/// </summary>
	public bool isChanged
	{
		get
		{
			return _isChanged;
		}
		set
		{
			view.ActivateSaveButton(value);
			_isChanged = value;

			if (_isChanged)
			{
				if (view.shareController != null)
				{
					view.shareController.Hide();
				}
			}
			else
			{
				if (view.shareController != null)
				{
					view.shareController.Show();
				}
			}
		}
	}
	//Callback для события обновления поезда
	public Action onTrainChanged = () => { };

	private void OnEnable()
	{
		EventAgregator.AddListener("SetTrain", SetTrain);
		// While enabled, every SetTrainColor call rebuilds the editor through this; the empty
		// initial delegate keeps onTrainChanged() callable when nothing else is attached.
		onTrainChanged += InitTrainColor;
	}

	private void OnDisable()
	{
		EventAgregator.RemoveListener("SetTrain", SetTrain);
		onTrainChanged -= InitTrainColor;
	}

	private void Awake()
	{
		// The last instance to run Awake becomes the static Instance.
		Instance = this;
		// When the view object is disabled, Deactivate runs and reverts to the stored slot.
		view.onDisable += Deactivate;
		view.openColorButton.onClick.AddListener(ActivateView);
	}

	//Открытие экрана
	public void ActivateView()
	{
		view.Activate(InitTrainColor);
		isActive = true;
	}

	public void Deactivate()
	{
		view.Deactivate();
		Debug.Log("Deactivate "+ Stats.GetColorTrain(trainColor.trainName));
		// Reopening the stored slot discards any edit made without saving.
		OpenSlot(Stats.GetColorTrain(trainColor.trainName));
		isActive = false;
	}

	public void Reset()
	{
		OpenSlot(Stats.GetColorTrain(trainColor.trainName));

	}
	public void InitTrainColor()
	{
		OpenSlot(Stats.GetColorTrain(trainColor.trainName));
		view.UpdateSlotsImages(trainColor);
		view.ClickChange(Stats.GetColorTrain(trainColor.trainName));
		MainColorClick();
		AddListenerOnAllButtons();
		// A freshly opened editor counts as unchanged, which hides save and reset and shows
		// sharing.
		isChanged = false;
	}

	/// <summary>
	/// Обновление контроллера для нового поезда
	/// </summary>
	/// <param name="obj"></param>
	private void SetTrain(object obj)
	{
	
		// The older train list (TrainModelSpawner, ShopSubway) sends its model object: only a TrainSO is read.
		TrainSO trainRef = obj as TrainSO;
		// Any other payload is ignored, leaving the current train and button as they were.
		if (trainRef == null) return;
		TrainColor train = trainRef.trainModelPrefab.GetComponent<TrainColor>();
        if (train != null)
        {
			// A free train always gets the color button. Otherwise the player needs a Level of at
			// least levelToOpen-1 (Level 4 when levelToOpen is 5) and must have bought the train.
			if (trainRef.isFree)
			{
				view.openColorButton.gameObject.SetActive(true);
			}
			else if(Stats.Level >= trainRef.levelToOpen-1)
			{
				if (Stats.IsTrainBuyed(trainRef.name))
				{
					view.openColorButton.gameObject.SetActive(true);
				}
				else
				{
					view.openColorButton.gameObject.SetActive(false);
				}
			}
			else
			{
				view.openColorButton.gameObject.SetActive(false);
			}
			// Only a prefab with a TrainColor becomes the current train; any other prefab just
			// hides the button.
			SetTrainColor(train);
		}
        else
        {
			view.openColorButton.gameObject.SetActive(false);
		}
		
	}


	public void SetTrainColor(TrainColor tColor)
	{
		trainColor = tColor;
		onTrainChanged();
	}

	public TrainColor GetTrainColor()
	{
		return trainColor;
	}

	//Изменение базового цвета
	public void BaseColorChanged(Color color)
	{
		// nowMaterial is the same object as the entry in savedSlots, so the list entry changes
		// too, but storage stays untouched until SaveClick.
		nowMaterial.baseColor = color;
		trainColor.ChangeColor(nowMaterial);
		isChanged = true;
	}

	//Изменение цвета линии
	public void LineColorChange(Color color)
	{
		nowMaterial.lineColor = color;
		trainColor.ChangeColor(nowMaterial);
		isChanged = true;
	}

	//RemoveListeners, AddListener
	private void AddListenerOnAllButtons()
	{
		view.AddListenerForMainColorClick(MainColorClick);
		view.AddListenerForLineColorClick(LineColorClick);
		view.AddListenerForSaveClick(SaveClick);
		view.AddListenerForOpenSlots(OpenSlot);
		view.AddListenerForChangeMask(ChangeMask, trainColor);
		// Assigned rather than added, so the view's field holds one reset handler after repeated
		// inits.
		view.onResetClick = Reset;
	}

	public void ChangeMask(int maskNum)
	{
		nowMaterial.maskNum = maskNum;
		trainColor.ChangeColor(nowMaterial);
		// Unlike the color edits, a mask change leaves isChanged as it was.
		view.SetEffect(nowMaterial.baseColor, nowMaterial.lineColor);
	}

	public void MainColorClick()
	{
		// The callback is cleared before Color is set and reattached after, so a change notice
		// from that assignment reaches no handler.
		view.colorPicker.SetOnValueChangeCallback(null);
		view.colorPicker.Color = nowMaterial.baseColor;
		view.colorPicker.SetOnValueChangeCallback(BaseColorChanged);
	}

	public void LineColorClick()
	{
		view.colorPicker.SetOnValueChangeCallback(null);
		view.colorPicker.Color = nowMaterial.lineColor;
		view.colorPicker.SetOnValueChangeCallback(LineColorChange);
	}

	private void OpenSlot(int slotNum)
	{
		// Reloading from storage first discards unsaved edits in savedSlots; slotNum must be below
		// the number of slot buttons.
		trainColor.LoadSlots(view.buttonSlots.Count);
		nowSlot = slotNum;
		nowMaterial = GetTrainColor().savedSlots[slotNum];
		GetTrainColor().ChangeColor(nowMaterial);
		MainColorClick();
		view.ClickChange(slotNum);
		// Opening a slot also stores it as the train's chosen slot, even without saving.
		Stats.SetColorTrain(trainColor.trainName, nowSlot);
		isChanged = false;

		// masks is indexed by the slot number here, so every slot number must also be a valid mask
		// index.
		view.lockedColored.SetActive(!trainColor.masks[slotNum].colored);

	}

	//Сохранение цвета на слот
	public void SaveClick()
    {
		// Saving costs a fixed 150 silver; with less, only the no-money animation plays and
		// nothing is stored.
		int price = 150;
		if (Stats.Silver>= price)
        {
			view.SetEffect(nowMaterial.baseColor, nowMaterial.lineColor);
			Stats.Silver -= price;
			ShopSubway.Instance.AnimationCoins();
			SoundPlayer.Instance.Play("coins");
			trainColor.Save(nowSlot);
			Stats.SetColorTrain(trainColor.trainName, nowSlot);
			isChanged = false;

			// Rebuilds from storage so the slot images show the saved color.
			InitTrainColor();
			SteamStatsAndAchievements.SetAchiv(AchivData.designer);
		}
        else
        {
			ShopSubway.Instance.SilverNoMoneyAnim();
        }
	}

	public void SoundColor()
	{
		SoundPlayer.Instance.Play("colorSelect");
	}
}
