/*
 * Singleton wrapper around the passenger progress bar image; Awake registers it as Instance, and
 * the view sets its fill and visibility through it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculatePassFiller : MonoBehaviour {

    public static CalculatePassFiller Instance;

    public Image Filler;



	void Awake ()
	{
		Instance = this;
	}

    public void ChangeSlider(float percent)
    {
        Filler.fillAmount =  percent;
    }

    public void StatusSlider(bool param)
    {
        Filler.enabled = param;

    }

}
