/*
 * Light-switch step: activation hides the disabled objects and both light buttons, and nine
 * seconds later shows the buttons, their click hints and the enabled objects and raises
 * onActivated. Each button counts one click and then unhooks itself; the second click ends the
 * step, which shows the disabled objects again and hides the enabled ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial3_Light : baseTutorial
{
    public GameObject[] enabled;
    public GameObject[] disabled;
    public Button lightCabine;
    public Button lightExterior;
    public GameObject clickLight1;
    public GameObject clickLight2;

    int _clicks;

    /// <summary>
    /// The setter ends the step at 2; because each handler removes itself, both buttons must be
    /// pressed, and pressing one button twice is not enough.
    /// </summary>
    int clicks
    {
        get { return _clicks; }
        set
        {
            _clicks = value;
            if (_clicks >= 2)
                Deactivate();
        }
    }
	
    #region work funcs

    public override void Activate()
    {
        foreach (var item in disabled)            
            item.SetActive(false);

        lightCabine.gameObject.SetActive(false);
        lightExterior.gameObject.SetActive(false);

        Invoke("ActivateInvoke", 9f);
    }

    void ActivateInvoke()
    {
        lightCabine.onClick.AddListener(LightCabineClick);
        lightExterior.onClick.AddListener(LightExteriorClick);

        lightCabine.gameObject.SetActive(true);
        lightExterior.gameObject.SetActive(true);
        clickLight1.SetActive(true);
        clickLight2.SetActive(true);

        foreach (var item in enabled)
            item.SetActive(true);

        base.Activate();
    }

    public override void Deactivate()
    {
        lightCabine.onClick.RemoveListener(LightCabineClick);
        lightExterior.onClick.RemoveListener(LightExteriorClick);

        foreach (var item in enabled)
            item.SetActive(false);
        foreach (var item in disabled)
            item.SetActive(true);

        base.Deactivate();
    }

    void LightCabineClick()
    {
        clicks++;
        // The cabin button hides clickLight2 and the exterior button hides clickLight1.
        clickLight2.SetActive(false);
        lightCabine.onClick.RemoveListener(LightCabineClick);
    }

    void LightExteriorClick()
    {
        clicks++;
        clickLight1.SetActive(false);
        lightExterior.onClick.RemoveListener(LightExteriorClick);
    }

    #endregion
}
