/*
 * Sets a roll tween's angle and period from train speed each fixed step.
 */
using UnityEngine;

public class QuakeTrainItem : MonoBehaviour {
    public TweenRotation tR;
    public float koefTrain;
    [Header("Max амплитуда колебания поезда:")]
    public float amplWaveTrain = 0.45f;
    [Header("Max частота колебания поезда:")]
    public float rateWaveTrain = 0.2f;

    public QuakeTrainItem() { }

    void FixedUpdate () {
        // Amplitude is 0.07 per speed unit, capped at amplWaveTrain: speed 10 gives 0.7, which is
        // clamped to the default 0.45.
        koefTrain = 0.7f * (0.1f * TrainController.Instance.speed);
        if (koefTrain > amplWaveTrain)
        {
            koefTrain = amplWaveTrain;
        }
            tR.from = new Vector3(0, 0, -koefTrain);
            tR.to = new Vector3(0, 0, koefTrain);
        // Period shrinks from 1.5 at rest to rateWaveTrain at max speed.
        tR.duration = Mathf.Lerp(1.5f, rateWaveTrain, TrainController.Instance.speed / TrainController.Instance.maxSpeed);
    }
}
