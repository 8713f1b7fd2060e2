/*
 * Animates four fill bars toward a train's stats over one second, each divided by its max
 * constant. For example, speed 90 fills to 0.75. SetTrain stores the values in statics and
 * restarts Lerp. Lerp starts LerpColor, which tints the first two bars red if Stats reports damage
 * of 40 or more, repair or damage, and blue otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class TrainStatistic : MonoBehaviour {

    public static TrainStatistic Instance;

    public UnityEngine.UI.Image[] trainStat;

    /// <summary>
    /// Divisors that map each stat onto a 0 to 1 fill.
    /// </summary>
    private const float MaxSpeed = 120f;
    private const float MaxPower = 10f;
    private const float MaxWeight = 60f;
    private const float MaxCapacity = 390f;
    private float duration = 1f;
    private float durationColor = 0.3f;

    public static float Speed;
    public static float Power;
    public static float Weight;
    public static float Capacity;

    public Color blue;
    public Color red;

    void Start()
    {
        Instance = this;
    }

  public void SetTrain(string NameTrain,float speed, float power, float weight, float capacity)
    {      
        Speed = speed;
        Power = power;
        Weight = weight;
        Capacity = capacity;
        // The string form is needed, because StopCoroutine by name only stops coroutines started
        // by name.
        StopCoroutine("Lerp");
        StartCoroutine("Lerp", NameTrain);
    }

    IEnumerator Lerp(string NameTrain)
    {      
        float end = Time.time + duration;
        StopCoroutine("LerpColor");
        if (Stats.GetDamageTrain(NameTrain) >= 40 || Stats.RepairProccess(NameTrain) || Stats.GetDamaged(NameTrain))
        {
            StartCoroutine("LerpColor", true);
        }
        else
        {
            StartCoroutine("LerpColor", false);
        }
        while (Time.time < end)
        {
 
           
            // t rises from 0 toward 1 over the duration. Each frame it lerps from the bar's
            // current fill, so the bar eases toward its target.
            float t = (end - Time.time) / duration;
            t = 1f - t;
            // Bar order: 0 is power, 1 is speed, 2 is weight, 3 is capacity.
            trainStat[1].fillAmount = Mathf.Lerp(trainStat[1].fillAmount, Speed / MaxSpeed, t);
            trainStat[0].fillAmount = Mathf.Lerp(trainStat[0].fillAmount, Power / MaxPower, t);
            trainStat[2].fillAmount = Mathf.Lerp(trainStat[2].fillAmount, Weight / MaxWeight, t);
            trainStat[3].fillAmount = Mathf.Lerp(trainStat[3].fillAmount, Capacity / MaxCapacity, t);
            yield return null;
        }
    
    }

    IEnumerator LerpColor(bool block)
    {
        float end = Time.time + duration;
        // Bar 0's colour is the start colour for both tinted bars.
        Color start = trainStat[0].color;

        UnityEngine.Color endColor;
        if (block)
        {
             endColor = red;
        }
        else
        {
             endColor = blue;
        }
        

        while (Time.time < end)
        {
            float t = (end - Time.time) / duration;
            t = 1f - t;
            trainStat[0].color = Color.Lerp(start, endColor, t);
            trainStat[1].color = Color.Lerp(start, endColor, t);

            yield return null;
        }
    }

	public void LoadDataSpeed(string NameTrain)
    {
        
    }
}
