/*
 * Makes a passenger move faster while a voice recording plays and slows it down again afterwards.
 * Only passengers that can go to the train subscribe to the static VoiceManager start and end
 * events. Each event sets a target and a duration, then restarts the Lerp coroutine, which eases
 * the speed multipliers and the Animator "Forward" value away from their current values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PassangerPanic : MonoBehaviour
{
    ThirdPersonCharacter personCntrl;
    Animator animCntrl;
    PassangerController pCntrl;

    float targetSpeed = 0f;
    float targetAnim = 0f;
    float duration = 0.5f;
    bool panic = false;

    void Awake()
    {
        personCntrl = GetComponent<ThirdPersonCharacter>();
        animCntrl = GetComponent<Animator>();
        pCntrl = GetComponent<PassangerController>();
    }

    void Start()
    {
        if (pCntrl.canGoToTrain)
        {
            VoiceManager.startEvent += Panic;
            VoiceManager.endEvent += DontPanic;
        }
    }

    void Panic()
    {
        duration = 0.5f;
        panic = true;
        // Stopping by name first cancels a ramp that is still running, so the new ramp starts from
        // wherever the old one left off.
        StopCoroutine("Lerp");
        StartCoroutine("Lerp");
    }

    void DontPanic()
    {
        duration = 1.5f;
        panic = false;
        StopCoroutine("Lerp");
        StartCoroutine("Lerp");
    }

    IEnumerator Lerp()
    {
        var end = Time.time + duration;
        var startNum = personCntrl.moveSpeedMultiplier;
        var startNum2 = animCntrl.GetFloat("Forward");

        if (panic)
        {
            targetSpeed = 1.2f;
            targetAnim = 0.6f;
        }
        else
        {
            targetSpeed = 1f;
            targetAnim = 0.3f;
        }

        while (Time.time < end)
        {
            // This is the fraction of the duration still left. With a duration of 0.5 and 0.2 s
            // gone, 0.3 remains, giving 0.6, so t becomes 0.4.
            var t = (end - Time.time) / duration;
            t = 1 - t;
            personCntrl.animSpeedMultiplier = Mathf.Lerp(startNum, targetSpeed, t);
            personCntrl.moveSpeedMultiplier = Mathf.Lerp(startNum, targetSpeed, t);
            animCntrl.SetFloat("Forward", Mathf.Lerp(startNum2, targetAnim, t));
            yield return null;
        }

    }

    private void OnDestroy()
    {
        // The events are static, so each instance unsubscribes itself when it is destroyed.
        VoiceManager.startEvent -= Panic;
        VoiceManager.endEvent -= DontPanic;
    }

}
