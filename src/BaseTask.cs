/*
 * Holds one mission's settings and its progress in PlayerPrefsHelper, under keys built from
 * "Mission" plus id: the goal number Koef, the done flag and a marker that the mission exists.
 * SetMission and SetMissionParams record a mission and draw its goal. A subclass's Start reads the
 * goal back with GetMissionParams, then StartLoc formats the localized text 0.3 s later.
 * ResetMission clears those keys and restores the localization key saved in Awake, so Localize can
 * format it again. Subclasses override SubscribeMission to count their own events.
 */
using UnityEngine;

public abstract class BaseTask : MonoBehaviour {

    [Header("Описание задания:")]
    public string Description;

    public string KeyLoc;

    [Header("Если в описании указано число, пишем его сюда:")]
    public int Koef;

    [Header("Сколько золота дает выполнение задания:")]
    public int Gold;

    [Header("Номер задания в базе:")]
    public int id;

    [Header("Диапазон рандома чисел для задания:")]
    public int from;
    public int to;

    [Header("Заинитился ли элемент")]
    public bool Inited;

    //Пометка выполнено или нет 
    public bool Done
    {
        // Read from storage on every access, so the flag survives restarts; for id 3 the key is
        // "Mission3Done".
        get { return PlayerPrefsHelper.GetBool("Mission" + id + "Done", false); }
        set { PlayerPrefsHelper.SetBool("Mission" + id + "Done", value); }
    }

    public virtual void Localize()
    {
        // Inited stops a second formatting, because after the first call Description holds
        // formatted text rather than a key until ResetMission restores KeyLoc.
        if (!Inited)
        {
            if (Koef != 0)
            {
                Description = string.Format(Localizator.GetString(Description), Koef);
                Inited = true;
            }
            else
            {
                Description = string.Format(Localizator.GetString(Description), Koef);
                Inited = true;
            }
        }
    }

    private void Awake()
    {
        // Captures the inspector's Description as the localization key before Localize overwrites
        // it.
        KeyLoc = Description;
    }

    public virtual void StartLoc()
    {
        // Invoke calls by name, so Localize must keep exactly this name.
        Invoke("Localize", 0.3f);
    }

    /// <summary>
    /// Функция для сбора и обноления информации о задании(Если ее невыполнили-обновляем, их текст, количество монет за выполнение)
    /// </summary>
    /// <param name="id"></param>
    public virtual void ResetMission(int id)
    {
        Done = false;
        // Clearing Inited lets the next Localize format the restored key again.
        Inited = false;

        // Deleting the "Mission"+id key makes HasMission false until SetMission runs again.
        PlayerPrefsHelper.DeleteKey("Mission" + id + "Done");
        PlayerPrefsHelper.DeleteKey("Mission" + id + "Koef");
        PlayerPrefsHelper.DeleteKey("Mission" + id);

        Description = KeyLoc;
    }

    //Сеттим параметры
    public virtual void SetMissionParams()
    {
        // The integer Random.Range excludes the upper bound: from 3 and to 8 give 3 to 7.
        int rand = Random.Range(from, to);//Задание
        Koef = rand;

        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
        {
            Koef = 1;
        }

        PlayerPrefsHelper.SetInt("Mission" + id + "Koef", Koef); //Записать задание в память
    }

    public virtual int GetMissionParams(int id)
    {
        // Returns 0 when no goal was stored.
        return PlayerPrefsHelper.GetInt("Mission" + id + "Koef", 0);
    }

    //Есть ли миссия в мапе
    public virtual bool HasMission(int id)
    {
        if (PlayerPrefsHelper.HasKey("Mission" + id))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public virtual void SetMission(int id)
    {
        // Only whether this key exists matters to HasMission; the stored value is just the id.
        PlayerPrefsHelper.SetInt("Mission" + id, id);
    }

    //Метод для подписки на событие выполнения - функция посрди класса
    public virtual void SubscribeMission()
    {

    }

    public virtual void DisubscribeMission()
    {

    }

    //Делает счетчик этой миссии 0
    public virtual void ResetNumber()
    {

    }
}
