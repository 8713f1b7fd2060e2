/*
 * Flashes a numeric Text green when its value rises and red when it falls. On every frame the text
 * stays unchanged, the color eases back toward the original.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICanvasColorer : MonoBehaviour 
{

    Text textTemp;
    string lastValue;
    int lastIntValue;

    Color defaultColor;

    void Start()
    {
        textTemp = GetComponent<Text>();
        defaultColor = textTemp.color;
    }

    void Update()
    {
        if(textTemp.text != lastValue)
        {
            int value;
            if(int.TryParse(textTemp.text, out value))
            {
                // lastIntValue starts at 0, so a first value of 5 flashes green and a later 3
                // flashes red. Non-numeric text only updates lastValue.
                if(value != lastIntValue)
                {
                    if(value > lastIntValue)
                    {
                        textTemp.color = Color.green;
                    }
                    else
                    {
                        textTemp.color = Color.red;
                    }

                    lastIntValue = value; 
                }
            }

            lastValue = textTemp.text;
        }
        else
        {
            textTemp.color = Color.Lerp(textTemp.color, defaultColor, RealTime.deltaTime);
        }
    }
}
