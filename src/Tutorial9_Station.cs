/*
 * Two-part station tutorial. Activate waits for the EnterStation event. At a station, the game
 * pauses on the first panel with the IK machinist active. Clicking it turns on the autopilot,
 * hides the door buttons and waits for CloseDoors. When the doors close, the autopilot is switched
 * off, the controls come back and the second panel shows. Clicking that panel deactivates the
 * step. Each listener is removed once its step is done, so later stations do not replay it.
 */
using UnityEngine;
using UnityEngine.UI;
public class Tutorial9_Station : baseTutorial
{
    public GameObject tutorUI_1;
    public GameObject tutorUI_2;
    public Button autopilotBtn;
    public GameObject handleSlider;
    public GameObject breakButton;
    public Image[] doorsImg;
    public IKTutorialMachinist ikMachinist;
    void OnDisable()
    {
        // Both listeners are removed in case the object is disabled partway through the tutorial.
        EventAgregator.RemoveListener("EnterStation", EnterStation);
        EventAgregator.RemoveListener("CloseDoors", CloseDoors);
    }
    public override void Activate()
    {
        EventAgregator.AddListener("EnterStation", EnterStation);
        base.Activate();
        // The IK machinist is looked up here because EnterStation uses it.
        ikMachinist = FindObjectOfType<IKTutorialMachinist>();
    }
    public override void Deactivate()
    {
        base.Deactivate();
    }
    void EnterStation()
    {
        tutorUI_1.SetActive(true);
        ikMachinist.isIKActive = true;
        tutorUI_1.GetComponent<Button>().onClick.AddListener(OnUiClick);
        handleSlider.SetActive(false);
        // The game stays paused until the first panel is clicked.
        Time.timeScale = 0;
    }
    void OnUiClick()
    {
        tutorUI_1.SetActive(false);
        AutopilotV1.Instance.AutopilotEnable();
        EventAgregator.AddListener("CloseDoors", CloseDoors);
        // CloseDoors is added here, not in Activate, so closing doors before this point does not
        // skip ahead.
        EventAgregator.RemoveListener("EnterStation", EnterStation);
        foreach (var item in doorsImg)
        {
            item.enabled = false;
        }
        autopilotBtn.gameObject.SetActive(true);
        // The autopilot button is shown but its component is disabled, so it cannot be pressed.
        autopilotBtn.enabled = false;
        Time.timeScale = 1;
    }
    void CloseDoors()
    {
        foreach (var item in doorsImg)
        {
            item.enabled = true;
        }
        autopilotBtn.gameObject.SetActive(false);
        autopilotBtn.enabled = true;
        AutopilotV1.Instance.AutopilotDisable();
        tutorUI_2.SetActive(true);
        handleSlider.SetActive(true);
        tutorUI_2.GetComponent<Button>().onClick.AddListener(OnUiClick2);
        EventAgregator.RemoveListener("CloseDoors", CloseDoors);
        ikMachinist.isIKActive = false;
    }
    void OnUiClick2()
    {
        tutorUI_2.SetActive(false);
       
        Deactivate();

    }
}
