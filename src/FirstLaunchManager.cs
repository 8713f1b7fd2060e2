/*
 * On enable, decides whether this is a first launch that needs the tutorial, records the decision
 * in player prefs and in Stats, and reshapes the menu to match. A first launch hides BlockContent,
 * shows StartContent and replaces the standard train with one chosen by system language.
 * StartTutorial then shows the cutscene objects, and LoadTutorial moves to the game0 scene. Other
 * managers read NeedTutor through the static Instance.
 */
using UnityEngine;

public class FirstLaunchManager : MonoBehaviour
{
    public static FirstLaunchManager Instance;

    [Header("Контент который не показывается при первом запуске:")]
    public GameObject[] BlockContent;

    [Header("Контент который показывается при первом запуске:")]
    public GameObject[] StartContent;

    [Header("Ключ который должен записаться по достижению туториала:")]
    public string KeyPrefs;

    [Header("Объекты кат сцены перед загрузкой:")]
    public GameObject[] StartCutTutorial;

    [Header("Объекты которые отключаются перед кат сценой туториала:")]
    public GameObject[] BlockAfterClick;

    [Header("Уровень который нужно получить чтобы тутор не показывался:")]
    public int Level;

    /// <summary>
    /// Assigned only in OnEnable, so anything reading it before this component is enabled sees
    /// false.
    /// </summary>
    [HideInInspector]
    public bool NeedTutor;

    [Header("Отключает показ тутора. Для релиза надо убрать галочку.")]
    public bool TestWithoutTutor = false;


    public GameObject TrainStandart;
    public GameObject TutorTrain;
    public GameObject GermanTrain;
    public GameObject ChinaTrain;

    void OnEnable()
    {
        Instance = this;
        TestWithoutTutor = false;
        if (!TestWithoutTutor)
        {
            // A first launch means no passengers yet and a KeyPrefs value still at 0. Writing 1
            // immediately sends every later enable to the else branch, even if the tutorial is
            // never finished.
            if (Stats.Passangers <= 0 && PlayerPrefsHelper.GetInt(KeyPrefs, 0) == 0)
            {
                Debug.Log("Stats = " + Stats.Level);
                PlayerPrefsHelper.SetInt(KeyPrefs, 1);
                NeedTutor = true;

                foreach (GameObject a in BlockContent)
                {
                    a.SetActive(false);
                }
                foreach (GameObject a in StartContent)
                {
                    a.SetActive(true);
                }

                Stats.needTutor = true;

                TrainStandart.SetActive(false);


                // Records whether a language-specific train was already chosen, so the default
                // block below runs only when neither language check matched. Example: a German
                // system language sets it, so the default train is skipped.
                bool DoNotTest = false;

                #region Шаблоны Locality
                // Each branch enables exactly one of the three train objects and passes that
                // train's id to Stats.SetGameTrain.
                if (Localizator.defaultLanguage == SystemLanguage.German) {
                    DoNotTest = true;
                    TutorTrain.SetActive(false);
                    ChinaTrain.SetActive(false);
                    GermanTrain.SetActive(true);
                    Stats.SetGameTrain("F76");
                }
                if (Localizator.defaultLanguage == SystemLanguage.Chinese ||
                   Localizator.defaultLanguage == SystemLanguage.ChineseTraditional ||
                   Localizator.defaultLanguage == SystemLanguage.ChineseSimplified ||
                   Localizator.defaultLanguage == SystemLanguage.Korean ||
                   Localizator.defaultLanguage == SystemLanguage.Japanese)
                {
                    DoNotTest = true;
                    TutorTrain.SetActive(false);
                    ChinaTrain.SetActive(true);
                    GermanTrain.SetActive(false);
                    Stats.SetGameTrain("DKZ15");
                }
                if (!DoNotTest)
                {
                    DoNotTest = true;
                    Debug.Log("??");
                    TutorTrain.SetActive(true);
                    ChinaTrain.SetActive(false);
                    GermanTrain.SetActive(false);
                    Stats.SetGameTrain("81-722");
                }
                    #endregion
            }
            else
            {
                NeedTutor = false;
                Stats.needTutor = false;
            }
        }
    }

    #region Запуск обучения
    /// <summary>
    /// Shows the cutscene objects first and then hides BlockAfterClick, so an object listed in both
    /// arrays ends up hidden.
    /// </summary>
    public void StartTutorial()
    {
        
        foreach (GameObject a in StartCutTutorial)
        {
            a.SetActive(true);
        }
        foreach (GameObject a in BlockAfterClick)
        {
            a.SetActive(false);
        }
    }

    #endregion

    #region Запуск Scene_game0
    /// <summary>
    /// Passes the scene name game0 to CustomLevelLoader without checking NeedTutor.
    /// </summary>
    public void LoadTutorial()
    {
        CustomLevelLoader.LoadLevel("game0");
    }
    #endregion
}
