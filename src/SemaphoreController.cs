using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks the next signal on the line, shows the distance to it and its colour, and sets the
/// current speed limit.
/// </summary>
public class SemaphoreController : MonoBehaviour {

    public static SemaphoreController Instance;
    [Header("Объект интерфейса Семафоров:")]
    public GameObject Interface;
    public UITweener TweenSem;
    public  GameObject greenSemImage;
    public GameObject orangeSemImage;
    public GameObject redSemImage;
    [Header("Все семафоры на линии:")]
    public GameObject[] itemSem;
    public Text DistanceText;
    public Color32 GreenColor;
    public Color32 RedColor;
    [Header("Точка семафора которая начинает следующий круг:")]
    public int ResetIndex; 
    [Header("Текущая заданная скорость на перегоне:")]
    public float CurrentLimit;
    private Transform curTarget;
    private int curDist;
    private int index;
    void Awake()
    {
        Instance = this;
    }

    void Start() {
        foreach (GameObject item in itemSem) {//---Отключить все семафоры---
            item.gameObject.SetActive(false);
        }
        //---Активировать первый семафор, и заполнить переменные---
        itemSem[0].SetActive(true);
        curTarget = itemSem[0].GetComponent<SemItem>().Target;
        CurrentLimit = itemSem[0].GetComponent<SemItem>().WarningSpeed;
        // Index points at the signal that follows itemSem[0], which becomes active when the train
        // gets within 5 units.
        index++;
    }
	//--Метод остановки контрллера семафоров при завершении поездки---
	public void Stop()
	{
		this.enabled = false;
		Interface.SetActive(false);
	}
    void FixedUpdate() {//Каждый кадр
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) {//---Если игра в процессе---
            // Distance is truncated to whole units, e.g. 29.9 shows as 29 and already counts as
            // under 30.
            curDist = (int)Vector3.Distance(TrainSemaphor.Instance.gameObject.transform.position, curTarget.position);//---Пересчитываем дистанцию до семафора---
            if (curDist < 30) {//---Если расстояние до семафора меньше 30 юнитов, DistanceText.color v начинает светиться красным---
                DistanceText.color = RedColor;
            }
            else {//---В остальных случаях значение DistanceText.color зеленого цвета---
                DistanceText.color = GreenColor;
            }
            // Within 5 units the signal is switched; the distance shown this step is still to the
            // old target.
            if (curDist <= 5) {//---Если расстояние 5 юнитов, происходит смена семафора---
                NextSemaphore();
            }
            DistanceText.text = string.Empty + curDist;// Каждый кадр меняем текст в DistanceText
			if (!GameController.Instance.FinishStatus && VRModes.state != VRModes.State.VR)
            {
				Interface.SetActive(true);
			}
            else
            {
				Interface.SetActive(false);
			}
        } else {//---В остальных случаях UI ссемафоров отключается---
            Interface.SetActive(false);
        }
    }

    /// <summary>
    /// Activates the signal at index, wrapping to ResetIndex past the end, takes the limit from the
    /// signal before it, and updates the colour icon.
    /// </summary>
    public void NextSemaphore() {
        SemItem nextSem;//---Объявление переменной SemItem(nextSem)---
        if (index < itemSem.Length) {//---Если текущая переменная index < длины массива itemSem---

            foreach (GameObject item in itemSem) {//---Отключить все семафоры---
                item.gameObject.SetActive(false);
            }
            //---Активация текущего семафора, и приравнивания к itemSem[index] ---
            itemSem[index].SetActive(true);
            nextSem = itemSem[index].GetComponent<SemItem>();
            curTarget = nextSem.Target;
            //---Если индекс не равен 0, рекомендуемое ограничение значением WarningSpeed предыдущего семафора
            if (index > 0) {
                // The limit applies to the section after a signal, so it comes from the signal
                // just passed, e.g. index 3 takes itemSem[2].
                CurrentLimit = itemSem[index - 1].GetComponent<SemItem>().WarningSpeed;
            }
            else {
                CurrentLimit = itemSem[index].GetComponent<SemItem>().WarningSpeed;
            }
            index++;
        }
        else {//---В остальных случаях, если index вышел за пределы массива---
            // ResetIndex must lie within itemSem, or the next lookup throws.
            index = ResetIndex;//---Приравнивание index значению ResetIndex---

            foreach (GameObject item in itemSem) {//---Отключить все семафоры---
                item.gameObject.SetActive(false);
            }
            //---Активация текущего семафора, и приравнивания к itemSem[index] ---
            itemSem[index].SetActive(true);
            nextSem = itemSem[index].GetComponent<SemItem>();
            curTarget = nextSem.Target;
            //---Если индекс не равен 0, рекомендуемое ограничение значением WarningSpeed предыдущего семафора
            if (index > 0) {
                CurrentLimit = itemSem[index - 1].GetComponent<SemItem>().WarningSpeed;
            }
            else {
                CurrentLimit = itemSem[index].GetComponent<SemItem>().WarningSpeed;
            }
            index++;
        }
        switch (nextSem.stateSem) {//---Свитч состояний переменной stateSem семафора---
            case SemItem.State.Green:
                greenSemImage.SetActive(true);
                orangeSemImage.SetActive(false);
                redSemImage.SetActive(false);
                break;

            case SemItem.State.Orange:
                greenSemImage.SetActive(false);
                orangeSemImage.SetActive(true);
                redSemImage.SetActive(false);
                break;

            case SemItem.State.Red:
                greenSemImage.SetActive(false);
                orangeSemImage.SetActive(false);
                redSemImage.SetActive(true);
                break;
        }

		// Restarts the tween so each signal change plays it from the start.
		TweenSem.ResetToBeginning ();
		TweenSem.PlayForward ();
    }
}
