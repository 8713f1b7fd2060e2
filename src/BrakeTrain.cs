/*
 * Drives the train brake. PlayClip starts a looping brake sound that fades in while cutting speed,
 * and Release fades the sound out over one second, shows the handle again and stops the clip a
 * second later. FixedUpdate shows the stop button above speed 11 and scales brake volume with the
 * speed ratio while no fade runs. While stopping, FixedUpdate also pulls the throttle input down.
 * The lerp flag stops FixedUpdate from touching the volume during a fade, and TrainPassangerMood's
 * CheckBrake is switched off and on around braking.
 */
using UnityEngine;

public class BrakeTrain : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one returned.
	/// </summary>
	public static BrakeTrain Instance;
    public GameObject StopBtn;
    public GameObject Handle;

	public AudioSource BrakeSound;

    private float spd;

    /// <summary>
    /// True while one of the fade coroutines owns BrakeSound.volume.
    /// </summary>
    private bool lerp;

    public bool stopping;
	
	void Awake()
	{
		Instance = this;
	}

    public void PlayClip()
    {
        if (TrainPassangerMood.Instance != null)
            TrainPassangerMood.Instance.CheckBrake = false;
		BrakeSound.volume = UserSettings.SoundVolume;
        // Cancels any fade-out and pending Stop left by an earlier Release so they can't cut off
        // the new brake sound.
        StopCoroutine("Lerp");
        CancelInvoke("Stop");
        StopCoroutine("LerpStart");
        StartCoroutine("LerpStart");

        Handle.SetActive(false);
        stopping = true;

        EventAgregator.Invoke("BrakeSpeed");
    }

	public void Release()
	{
        BrakeSound.loop = false;
        Handle.SetActive(true);
        StopCoroutine("LerpStart");
        StartCoroutine("Lerp");
        Invoke("Stop", 1);
        stopping = false;
        SoundPlayer.Instance.Play("StartPneumo", 1);
        if (TrainPassangerMood.Instance != null)
            TrainPassangerMood.Instance.CheckBrake = true;
    }

    void FixedUpdate()
    {
        // Below 11 the button is hidden only when not braking, so an active brake keeps it
        // visible.
        if (TrainController.Instance.speed > 11)
        {
            StopBtn.SetActive(true);
        }
        else if (!stopping)
            StopBtn.SetActive(false);

        if (BrakeSound.isPlaying && !lerp)
        {
            // Example: at speed 30 with maxSpeed 60, spd is 0.5 and the volume equals the user
            // volume.
            spd = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
            BrakeSound.volume = 2 * spd * UserSettings.SoundVolume;
        }

        // Bleeds the throttle at 1.5 units per second while braking, stopping once it reaches zero
        // or just below.
        if (stopping && Train.player.trainUserController.vertical > 0)
            Train.player.trainUserController.vertical -= Time.deltaTime * 1.5f;
    }

    System.Collections.IEnumerator Lerp()
    {
        lerp = true;
        float end = Time.time + 1;
        float startNum = BrakeSound.volume;
        if (BrakeSound.isPlaying)
        {
            while (Time.time < end)
            {
                if (BrakeSound.isPlaying)
                {
                    // t rises from 0 to 1 over the second, so the volume falls linearly from its
                    // starting value to zero.
                    float t = (end - Time.time) / 1f;
                    t = 1 - t;
                    BrakeSound.volume = Mathf.Lerp(startNum, 0, t);
                    yield return null;
                }
                else
                    break;
            }
        }
        // Takes 2 off the speed after the fade, only when the speed is above 2.
        if (Train.player.trainController.speed > 2)
            Train.player.trainController.speed -= 2;
        lerp = false;
        if (TrainPassangerMood.Instance != null)
            TrainPassangerMood.Instance.CheckBrake = false;
    }

    System.Collections.IEnumerator LerpStart()
    {
        float end = Time.time + 0.2f;
        float startNum = 3 * spd * UserSettings.SoundVolume;
        lerp = true;
        // Cuts 6 from the speed at the start of braking when it is above 8.
        if (Train.player.trainController.speed > 8)
            Train.player.trainController.speed -= 6;

        BrakeSound.loop = true;
        BrakeSound.Play();

        if (BrakeSound.isPlaying)
        {
            while (Time.time < end)
            {
                startNum = 2 * spd * UserSettings.SoundVolume;
                if (BrakeSound.isPlaying)
                {
                    // Dividing the 0.2 s window by 0.1 makes t run from -1 to 1; Lerp clamps t, so
                    // the volume stays 0 for the first 0.1 s and then ramps up to the speed-based
                    // target.
                    float t = (end - Time.time) / 0.1f;
                    t = 1 - t;
                    BrakeSound.volume = Mathf.Lerp(0, startNum, t);
                    yield return null;
                }
                else
                    break;
            }
        }
        lerp = false;
    }

    void Stop()
    {
        if (BrakeSound.isPlaying)
        {
            BrakeSound.Stop();
        }
    }


}
