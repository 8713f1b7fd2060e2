/*
 * Plays the effects of a crash. A Crash event carries a speed, which is scaled by 3.9 and sorted
 * into a band. The band decides which particle objects appear, whether passengers panic, whether
 * the mini-game or the fail screen follows, and how far the mood drops. Slower hits start the
 * crash clip later. On RespawnTrain all particles are hidden and both sounds fade through
 * localVolume before stopping, and a change to the sound setting rescales both sources.
 */
using UnityEngine;

public class CrashTrain : MonoBehaviour {
    public bool depo = false;
    public AudioSource crashSound;
    public AudioSource fireSound;

    public GameObject trashParticle;
    public GameObject bigTrashParticle;
    public GameObject cloudParticle;
    public GameObject smallSmokeParticle;
    public GameObject bigSmokeParticle;
    public GameObject flameParticle;
	/// <summary>
	/// Multiplier on the user volume: it starts at 3, DeactivateSound steps it down, and it is set
	/// back to 3 after the sounds stop.
	/// </summary>
	private float localVolume = 3f;
    // Use this for initialization
    void Start() {
        crashSound.volume = UserSettings.SoundVolume * 3f;
        fireSound.volume = UserSettings.SoundVolume * 3f;
    }

    private void OnEnable()
    {
        EventAgregator.AddListener("Crash", Crash);        
        EventAgregator.AddListener("RespawnTrain", DeactivateAll);
        UserSettings.SoundVolumeChanged += ChangeVolume;
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("Crash", Crash);
        EventAgregator.RemoveListener("RespawnTrain", DeactivateAll);
        UserSettings.SoundVolumeChanged -= ChangeVolume;
    }

    private void DeactivateAll()
    {
        trashParticle.SetActive(false);
        bigTrashParticle.SetActive(false);
        cloudParticle.SetActive(false);
        smallSmokeParticle.SetActive(false);
        bigSmokeParticle.SetActive(false);
        flameParticle.SetActive(false);
		StartCoroutine(DeactivateSound());
    }
	
	System.Collections.IEnumerator DeactivateSound(){
		// Steps of 0.1 every 0.1 s take about three seconds to reach zero from 3.
		while (localVolume>0){
			localVolume-= 0.1f;
			ChangeVolume();
			yield return new WaitForSeconds(0.1f);
		}
		crashSound.Stop();
		fireSound.Stop();
		localVolume = 3f;
	}
    
	
    private void Crash(object speedObj) {
		
        CameraButton.Instance.ActivateBtn(true);
				
		float tempSpd = (float)speedObj;
		// Example: a value of 10 becomes 39 and falls in the 15 to 40 band.
		float speed = tempSpd * 3.9f;

		
		SteamStatsAndAchievements.SetAchiv(AchivData.breaking_the_wall);
		// A speed of zero or less matches no band, so no particles show, but the sound and
		// BrakeSpeed below still run.
		if (speed > 0 && speed <= 5){
			trashParticle.SetActive(true);
		}
		if (speed > 5 && speed <= 15){
			trashParticle.SetActive(true);
			bigTrashParticle.SetActive(true);
		}
		if (speed > 15 && speed <= 40) {
			trashParticle.SetActive(true);
			bigTrashParticle.SetActive(true);
			cloudParticle.SetActive(true);
			StartCoroutine(ActiveInvoke(smallSmokeParticle, 2f));
			if(!depo)
			EventAgregator.Invoke("PassangersPanic");
			// Moving forward raises the mini-game crash unless the tutorial is needed; otherwise
			// the fail screen opens.
			if (GameController.Instance.forwardDirection){
				if(!Stats.needTutor)			
					EventAgregator.Invoke("MiniGameCrash");
				}
			else{
				FailContainer.Instance.ActivateAfterCrash();
				
			}
			MoodManager.Instance.ChangeMood(-20f);
		}
		if (speed > 40 && speed <= 60) {
			trashParticle.SetActive(true);
			bigTrashParticle.SetActive(true);
			cloudParticle.SetActive(true);
			StartCoroutine(ActiveInvoke(bigSmokeParticle, 2f));
			if(!depo)
			EventAgregator.Invoke("PassangersPanic");
			if (GameController.Instance.forwardDirection){
				if(!Stats.needTutor)			
					EventAgregator.Invoke("MiniGameCrash");
				}
			else{
				FailContainer.Instance.ActivateAfterCrash();
			}
			EventAgregator.Invoke("CrashDamage");
			MoodManager.Instance.ChangeMood(-40f);
        }
		if (speed > 60) {
			trashParticle.SetActive(true);
			bigTrashParticle.SetActive(true);
			cloudParticle.SetActive(true);
			StartCoroutine(ActiveInvoke(bigSmokeParticle, 2f));
			StartCoroutine(ActiveInvoke(flameParticle, 3f));
			fireSound.Play();
			if(!depo)
			EventAgregator.Invoke("PassangersPanic");
			// In this top band, forward motion also opens the fail screen after the mini-game
			// event.
			if (GameController.Instance.forwardDirection){
				if(!Stats.needTutor)			
					EventAgregator.Invoke("MiniGameCrash");
				FailContainer.Instance.ActivateAfterCrash();
				}
			else{
				 FailContainer.Instance.ActivateAfterCrash();
			}
			EventAgregator.Invoke("CrashDamage");
			MoodManager.Instance.ChangeMood(-60f);
        }
		// Maps speed 0 to 60 onto a start time running from 1.1 s before the clip's end down to 0;
		// e.g. speed 30 starts at half of (length − 1.1) seconds.
		crashSound.time = Mathf.Lerp(crashSound.clip.length-1.1f, 0f, Mathf.InverseLerp(0f, 60f, speed));
        crashSound.Play();
        // BrakeSpeed is raised after every crash; it is the same event the brake raises.
        EventAgregator.Invoke("BrakeSpeed");
    }

    /// <summary>
    /// Activates the given object after time seconds, so smoke and flame appear after the debris.
    /// </summary>
    System.Collections.IEnumerator ActiveInvoke(GameObject gameObject, float time)
    {
        yield return new WaitForSeconds(time);
		gameObject.SetActive(true);
    }
	
	private void ChangeVolume() {
		crashSound.volume = UserSettings.SoundVolume * localVolume;
		fireSound.volume = UserSettings.SoundVolume * localVolume;
	}
	
}
