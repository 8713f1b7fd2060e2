/*
 * Base class for simple coroutine tweens: each subclass supplies Effect, which receives the
 * elapsed time between 0 and Duration. Enabling starts the coroutine when Duration is positive,
 * and disabling stops it. Once plays a single forward pass, Loop restarts from 0 on each pass, and
 * PingPong plays forward then back; Loop and PingPong repeat until disabled.
 */
using UnityEngine;
using System.Collections;

public abstract class UTween : MonoBehaviour
{

    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public bool unscaledTime = false;
    public Style PlayStyle = Style.Once;
    public float Duration = 1;

    internal void OnEnable()
    {
        if(Duration > 0)
        {
            StartCoroutine("EffectCoroutine");
        }
    }

    internal void OnDisable()
    {
        StopCoroutine("EffectCoroutine");
    }

    /// <summary>
    /// Each step waits for the end of the frame, then applies the time reached so far. The forward
    /// loop exits once time passes Duration, so Effect(Duration) itself is only reached at the
    /// start of the PingPong return pass.
    /// </summary>
    IEnumerator EffectCoroutine()
    {
        do
        {
            Effect(0);
            // unscaledTime selects Time.unscaledDeltaTime, which keeps the tween running while
            // timeScale is 0.
            if(unscaledTime)
            {
                for(float time = 0; time < Duration; time += Time.unscaledDeltaTime)
                {
                    yield return new WaitForEndOfFrame();
                    Effect(time);
                }
            }
            else
            {
                for (float time = 0; time < Duration; time += Time.deltaTime)
                {
                    yield return new WaitForEndOfFrame();
                    Effect(time);
                }
            }
            
            if(PlayStyle == Style.PingPong)
            {
                if (unscaledTime)
                {
                    for (float time = Duration; time >= 0; time -= Time.unscaledDeltaTime)
                    {
                        yield return new WaitForEndOfFrame();
                        Effect(time);
                    }
                }
                else
                {
                    for (float time = Duration; time >= 0; time -= Time.deltaTime)
                    {
                        yield return new WaitForEndOfFrame();
                        Effect(time);
                    }
                }
            }
        }
        while (PlayStyle != Style.Once);
    }

    protected abstract void Effect(float time);
}
