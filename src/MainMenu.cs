/*
 * Runs a four-state menu (start screen, garage, map, loading) built on UI widgets. Play steps
 * forward and Back steps back. A play or a buy button shows depending on whether the depot's
 * current train or level is unlocked in Stats. Start finds the DepoController in the scene, then
 * selects train 0 and level 0. Each Choose method tells the depot the pick, refreshes the buttons
 * and marks the matching menu button by dimming it. Pressing Play on the map loads the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public enum MenuMode
    {
        StartScreen,
        Garage,
        Map,
        Loading
    }

    public MenuMode mode;

    public UILabel buyLabel;

    public UIWidget buyButton;
    public UIWidget playButton;

    public UIWidget loading;
    public UIWidget garage;
    public UIWidget map;
    public UIWidget startScreen;

    public UIButton[] garageButtons;
    public UIButton[] mapButtons;



    /// <summary>
    /// Start fills this by a scene search, not the inspector, and every button handler dereferences
    /// it.
    /// </summary>
    [HideInInspector]
    public DepoController depo;


    void Start()
    {
        depo = UnityEngine.Object.FindObjectOfType<DepoController>();
        // In StartScreen, UpdatePlayBuyButton only hides both buttons, so this works before any
        // train or level is chosen.
        ChangeMode(MenuMode.StartScreen);

        ChooseTrain0();
        ChooseLevel0();
        UpdatePlayBuyButton();
    }


    void Update()
    {
        
    }


    void ChangeMode(MenuMode newMode)
    {
        mode = newMode;
        garage.gameObject.SetActive(mode == MenuMode.Garage);
        map.gameObject.SetActive(mode == MenuMode.Map);
        startScreen.gameObject.SetActive(mode == MenuMode.StartScreen);
        loading.gameObject.SetActive(mode == MenuMode.Loading);

        // Whatever the line above set, the loading widget ends up active in every mode. Only its
        // alpha (1 in Loading, 0 otherwise) decides whether it is visible.
        loading.gameObject.SetActive(true);
        loading.alpha = mode == MenuMode.Loading ? 1 : 0;

        UpdatePlayBuyButton();
    }

    void UpdatePlayBuyButton()
    {
        // Garage checks the current train and Map checks the current level. For example, in Garage
        // with train 2 locked, buy shows with trainPrices[2] as its label.
        if (mode == MenuMode.Garage)
            if (Stats.IsTrainAvailable(depo.currentTrainNum))
            {
                playButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                buyLabel.text = depo.trainPrices[depo.currentTrainNum].ToString();
            }
        else if (mode == MenuMode.Map)
            if (Stats.IsLevelAvailable(depo.currentLevelNum))
            {
                playButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                buyLabel.text = depo.levelPrices[depo.currentLevelNum].ToString();
            }
        else
        {
            buyButton.gameObject.SetActive(false);
            playButton.gameObject.SetActive(false);
        }
    }


    public void PlayButton()
    {
        SoundPlayer.Instance.PlayClick();

        if (mode == MenuMode.StartScreen)
        {
            ChangeMode(MenuMode.Garage);
        }
        else if (mode == MenuMode.Garage)
        {
            ChangeMode(MenuMode.Map);
        }
        else if (mode == MenuMode.Map)
        {
            // The mode switches first so the loading widget's alpha is already 1 when the scene
            // load starts.
            ChangeMode(MenuMode.Loading);
            
            CustomLevelLoader.LoadLevel("game");
        }
    }

    public void BackButton()
    {
        SoundPlayer.Instance.PlayClick();

        // On the start screen and in Loading this does nothing.
        if (mode == MenuMode.Garage)
        {
            ChangeMode(MenuMode.StartScreen);
        }
        else if (mode == MenuMode.Map)
        {
            ChangeMode(MenuMode.Garage);
        }
    }

    public void BuyButton()
    {
        SoundPlayer.Instance.PlayClick();

        if (mode == MenuMode.Garage)
        {
            depo.BuyTrain(depo.currentTrainNum);
        }
        else if (mode == MenuMode.Map)
        {
            depo.BuyLevel(depo.currentLevelNum);
        }
        // The refresh after buying lets a successful purchase swap the buy button for play.
        UpdatePlayBuyButton();
    }

    void SelectTrain(int i)
    {
        SoundPlayer.Instance.PlayClick();

        // Every button is reset to full alpha while its RGB is kept; then the chosen one drops to
        // 0.5. The index must lie within garageButtons.
        foreach (UIButton button in garageButtons)
        {
            button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 1);
        }
        garageButtons[i].defaultColor = new Color(garageButtons[i].defaultColor.r, garageButtons[i].defaultColor.g, garageButtons[i].defaultColor.b, 0.5f);
    }

    void SelectLevel(int i)
    {
        SoundPlayer.Instance.PlayClick();

        foreach (UIButton button in mapButtons)
        {
            button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 1);
        }
        mapButtons[i].defaultColor = new Color(mapButtons[i].defaultColor.r, mapButtons[i].defaultColor.g, mapButtons[i].defaultColor.b, 0.5f);
    }

    /// <summary>
    /// Each Choose method has a fixed index and no parameter. The same three steps are repeated for
    /// trains 0 to 2 and levels 0 to 2.
    /// </summary>
    public void ChooseTrain0()
    {
        depo.ChooseTrain(0);
        UpdatePlayBuyButton();

        SelectTrain(0);
    }
    public void ChooseTrain1()
    {
        depo.ChooseTrain(1);
        UpdatePlayBuyButton();

        SelectTrain(1);
    }
    public void ChooseTrain2()
    {
        depo.ChooseTrain(2);
        UpdatePlayBuyButton();

        SelectTrain(2);
    }
    public void ChooseLevel0()
    {
        depo.ChooseLevel(0);
        UpdatePlayBuyButton();

        SelectLevel(0);
    }
    public void ChooseLevel1()
    {
        depo.ChooseLevel(1);
        UpdatePlayBuyButton();

        SelectLevel(1);
    }
    public void ChooseLevel2()
    {
        depo.ChooseLevel(2);
        UpdatePlayBuyButton();

        SelectLevel(2);
    }
}
