using UnityEngine;
using UnityEngine.UI;

public class Tutorial5_HandleSlider : baseTutorial
{
    public GameObject[] enabled;
    public GameObject[] disabled;
    public Slider slider;

    #region work funcs

    public override void Activate()
    {
        foreach (var item in disabled)            
            item.SetActive(false);

        // The listener is added at once, so moving the slider within the 0.5 s delay ends the step
        // before ActivateInvoke has run; Deactivate then cancels it.
        slider.onValueChanged.AddListener(OnValueChange);
        

        Invoke("ActivateInvoke", .5f);
    }

    void ActivateInvoke()
    {
        foreach (var item in enabled)
            item.SetActive(true);

        base.Activate();
    }

    public override void Deactivate()
    {
        CancelInvoke("ActivateInvoke");
        slider.onValueChanged.RemoveListener(OnValueChange);

        // Only the enabled objects are hidden; the disabled list is not restored here.
        foreach (var item in enabled)
            item.SetActive(false);

        base.Deactivate();
    }

    void OnValueChange(float arg0)
    {
        Deactivate();
    }
    #endregion
}
