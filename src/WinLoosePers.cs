/*
 * Shows the rank portrait and the level-up popup. ChangePers sets the rank and character sprites
 * for indices 0 to 3 and logs any other index. OpenLvlUp compares the saved persImage level with
 * the last level shown, stored as persLvlUp. When the level is above 0, differs from the last
 * shown and the game has finished, it records the level, enables that level's texts, shows the
 * window and schedules CloseWindow after 5 s. CloseWindow cancels that timer and fades the window
 * out.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinLoosePers : MonoBehaviour
{
    public static WinLoosePers Instance;

    [Header("Level Up Window:")]
    public GameObject LvlUpWindow;

    [Header("Изображение перса и его вариации:")]
    public Image PersTexture;
    public Sprite[] PersImage;
    public Image RankTexture;
    public Sprite[] RankImage;
    public Text[] RankText;
    public Text[] NextRank;
    public string[] RankTextLoc;

    public string temp = "[levelUp] 15";

    private void Awake()
    {
        // The last instance to awaken becomes the one Instance points to.
        Instance = this;
    }

    public void ChangePers(int numActive)//меняем перса, и его отображение
    {
        // Indices 0 to 3 need at least four entries in both RankImage and PersImage.
        switch (numActive)
        {
            case 0:
                RankTexture.sprite = RankImage[0];
                PersTexture.sprite = PersImage[0];
                break;
            case 1:
                RankTexture.sprite = RankImage[1];
                PersTexture.sprite = PersImage[1];
                break;
            case 2:
                RankTexture.sprite = RankImage[2];
                PersTexture.sprite = PersImage[2];
                break;
            case 3:
                RankTexture.sprite = RankImage[3];
                PersTexture.sprite = PersImage[3];
                break;

            default:
                CDebug.Log("Неверный индекс пришел в метод ChangePers. Проверь индексы записи в UtillSkill.");
                break;
        }
    }

    public void OpenLvlUp()
    {
        int tempLevel = PlayerPrefsHelper.GetInt("persImage", 0);
        int tempPrevLevel = PlayerPrefsHelper.GetInt("persLvlUp", 0);

        if (tempLevel > 0 && tempPrevLevel != tempLevel && GameController.Instance.FinishStatus)
        {
            // Saving first means each level is shown once. persImage 2 against persLvlUp 1 shows
            // the popup and stores 2, so the next call does nothing.
            PlayerPrefsHelper.SetInt("persLvlUp", tempLevel);

            RankText[tempLevel].enabled = true;
            NextRank[tempLevel].enabled = true;

            LvlUpWindow.SetActive(true);

            Invoke("CloseWindow", 5f);
        }
    }

    public void CloseWindow()
    {

        // Cancelling stops the pending 5 s call from fading the window again after a manual close.
        CancelInvoke("CloseWindow");

        // The fade starts from the current alpha, so closing mid-fade does not jump.
        LvlUpWindow.GetComponent<TweenAlphaCanvas>().from = LvlUpWindow.GetComponent<TweenAlphaCanvas>().value;
        LvlUpWindow.GetComponent<TweenAlphaCanvas>().to = 0;

        LvlUpWindow.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
        LvlUpWindow.GetComponent<TweenAlphaCanvas>().PlayForward();
    }
}
