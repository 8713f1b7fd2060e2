/*
 * Fades the sibling AudioSource's volume from From to To over FadeTime seconds, then sets To
 * exactly, optionally stops playback, and either removes this component or disables it.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class AudioFader : MonoBehaviour 
{
    public float FadeTime = 1.5f;
    public float From;
    public float To;
    public bool StopOnEnd;
    public bool DestroyOnEnd = true;

    AudioSource s;

    void Start()
    {
        s = this.GetComponent<AudioSource>();
        s.volume = From;
        this.enabled = true;
    }

    float timer = 0f;

    void Update()
    {
        // When time is paused deltaTime is zero, so fixedDeltaTime keeps the fade advancing.
        Process(Time.deltaTime == 0 ? Time.fixedDeltaTime : Time.deltaTime);
    }

    void Process(float delta)
    {
        if (timer > FadeTime)
        {
            s.volume = To;
            
            if(StopOnEnd)
                s.Stop();

            if (DestroyOnEnd)
            {
                Destroy(this);
            }
            else
            {
                this.enabled = false;
            }
        }
        else
        {
            // The timer is read before it is advanced, so the first frame plays at From; with
            // FadeTime 1.5 and timer 0.75 the volume is halfway between From and To.
            s.volume = Mathf.Lerp(From, To, timer / FadeTime);
            timer += delta;
        }
    }
}
