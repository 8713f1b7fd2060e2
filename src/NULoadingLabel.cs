/*
 * Animates trailing dots on a UI Text, adding one dot every Interval seconds up to MaxDots and
 * then starting again from the bare text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NULoadingLabel : MonoBehaviour 
{
    public float MaxDots = 3;
    public float Interval = 0.33f;
    Text text;
    int dots = 0;
    /// <summary>
    /// Captured whenever dots is zero, so text that other code changes between cycles is picked up.
    /// </summary>
    string original_value;
	
    float timer = 0;

    void Start()
    {
        text = this.GetComponent<Text>();
        timer = Interval;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (text.enabled)
        {
            if (timer > Interval)
            {
                timer = 0;

                if (dots == 0)
                {
                    original_value = text.text;
                }

                // With MaxDots 3 the text cycles through one, two and three dots, then the bare
                // text, then one dot again.
                if (dots == MaxDots)
                {
                    dots = 0;
                    text.text = original_value;
                }
                else
                {
                    dots++;
                }

                text.text = original_value;
                for (int i = 0; i < dots; i++)
                {
                    text.text = text.text + ".";
                }
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
	}
}
