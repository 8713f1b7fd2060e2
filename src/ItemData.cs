/*
 * Animates one day's bar of the weekly graph. SetData reads the value for its Day from Stats,
 * scales it against the week's maximum and restarts the Lerp coroutine. Over Duration seconds,
 * Lerp grows the label, slider and handle color from zero to that target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemData : MonoBehaviour {
    
    public Text HandleData; //Это обработчик.
    public Slider SliderData; //Слайдер.
    public Image HandleColor; //Через обработчик меняем цвет обработчика. 

    public Color32 TicketColor, TripsColor, MoodColor; //Три цвета, в зависимости от того какой график выбран 
    
	public int Day;

    //----------------------
    private float targetData;
	private float targetSlider; //Установка максимальной суммы для текста и обработчика
	private float maxData;
    private Color32 targetColor; //Цвета этого графика
    //----------------------

    private string koef = "%";

    public float Duration = 1f;

    /// <summary>
    /// Unscaled time keeps the bar animating even when the time scale is zero. After the loop the
    /// label is set exactly, and a value under 1 hides it.
    /// </summary>
    IEnumerator Lerp() {
        float end = Time.unscaledTime + Duration;
        HandleData.enabled = true;


        float targetLerp = targetData;

        while (Time.unscaledTime < end) {
            float t = (end - Time.unscaledTime) / Duration;
            t = 1.0f - t;

            HandleData.text = "" + (int)Mathf.Lerp(0, targetLerp, t) + koef;
            SliderData.value = Mathf.Lerp(0, targetSlider, t);
            // Blending from the current color each frame makes it near the target faster than the
            // linear t.
            HandleColor.color = Color.Lerp(HandleColor.color, targetColor, t);
            yield return null;
        }

        HandleData.text = "" + (int) targetLerp + koef;
        
        if (targetData < 1) HandleData.enabled = false;

        if (this.gameObject.activeSelf) {
            EventAgregator.Invoke("EnableRepost");
        }
    }

	public void SetData(float max, string inputKoef, string type) {
        GraphsManager.Instance.MaxGraph.text = "" + max + "" + inputKoef;
        targetData = Stats.GetDayGraph(type, Day);
        koef = inputKoef;

        // A zero maximum becomes 1 so the division stays defined. For example, value 3 with max 6
        // gives a slider target of 0.5.
        if (max == 0) { max = 1; }
		maxData = max;

		targetSlider = targetData / max;

        switch (type) {
            case "DayMood": targetColor = MoodColor; break;            
            case "DayTrips": targetColor = TripsColor; break;
            case "DayTickets": targetColor = TicketColor; break;
        }

        // Stopping by name cancels a run started by name, so repeated calls do not stack.
        StopCoroutine ("Lerp");
        StartCoroutine ("Lerp");
	}
}
