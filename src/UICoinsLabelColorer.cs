/*
 * Watches a Text label's number, flashing green when it rises and red when it falls, then fading
 * back to the original color. With animStats set, each change also calls
 * UICoinCounter.AnimateProgress, so a counting label drives the level bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoinsLabelColorer : MonoBehaviour
{
    private Color defaultColor;
    private string lastValue;
    private int lastIntValue;
    private Text label;

    [Header("Положительный счетчик или отрицательный:")]
    public bool animStats;

    private void Start()
    {
        label = GetComponent<Text>();
        lastIntValue = 0;
        lastValue = "0";
        defaultColor = label.color;
    }

    private void Update()
    {
        if (label.text != lastValue)
        {
            int val;
            // Text that does not parse as an int is recorded as seen, but leaves the color and the
            // last number unchanged.
            if (int.TryParse(label.text, out val) && val != lastIntValue)
            {
                if (val > lastIntValue)
                {
                    if (animStats)
                    {
                        UICoinCounter.Instance.AnimateProgress(true);
                    }
                    label.color = Color.green;
                }
                else
                {
                    if (animStats)
                    {
                        UICoinCounter.Instance.AnimateProgress(false);
                    }
                    label.color = Color.red;
                }
                lastIntValue = val;
            }
            lastValue = label.text;
        }
        else label.color = Color.Lerp(label.color, defaultColor, RealTime.deltaTime);
    }
}
