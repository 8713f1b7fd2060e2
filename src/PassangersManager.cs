/*
 * Singleton that creates passengers from random prefabs, destroys returned ones, and supplies
 * spawn counts and boarding and exit chances. The exit chance becomes 100 once TrainGoDepo fires.
 * It also keeps the shared panic sound's volume at three times the user sound volume (0.2 gives
 * 0.6), updating it on SoundVolumeChanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassangersManager : MonoBehaviour
{
	public static PassangersManager Instance;

	public PassangerController[] passangerPrefabs;

	public List<PassangerController> passangerPull = new List<PassangerController>();

	[Range(0, 100)]
	[SerializeField] int spawnChance = 75;

	[Range(0, 100)]
	[SerializeField] int goingTrainChance = 75;

	[Range(0, 100)]
	[SerializeField] int exitTrainChance = 75;

	[SerializeField] float maxPasssangersCount = 50;

	/// <summary>
	/// low, mid and high are percentages of maxPasssangersCount, with smaller values on Android.
	/// </summary>
	public int low
    {
		get
        {
			if(Application.platform == RuntimePlatform.Android)
            {
				return 15;
            }
			else
            {
				return 25;
            }
        }
    }

	public int mid
    {
		get
        {
			if (Application.platform == RuntimePlatform.Android)
			{
				return 25;
			}
			else
			{
				return 50;
			}
		}
    }

	public int high
    {
		get
        {
			if (Application.platform == RuntimePlatform.Android)
			{
				return 30;
			}
			else
			{
				return 100;
			}
		}
    }

	float localVolume = 3;

	public AudioSource panikaSound;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		panikaSound.volume = UserSettings.SoundVolume * localVolume;
	}

	private void OnEnable()
	{
		EventAgregator.AddListener("TrainGoDepo", ExitTrainChanceAll);
		UserSettings.SoundVolumeChanged += ChangeVolume;
	}

	private void OnDisable()
	{
		EventAgregator.RemoveListener("TrainGoDepo", ExitTrainChanceAll);
		UserSettings.SoundVolumeChanged -= ChangeVolume;
	}

	void ExitTrainChanceAll()
	{
		exitTrainChance = 100;
	}

	/// <summary>
	/// Creates an inactive instance and stores it in passangerPull instead of returning it.
	/// </summary>
	void SpawnPassanger()
	{
		var temp = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)]);
		temp.gameObject.SetActive(false);
		passangerPull.Add(temp);
	}

	public PassangerController GetNewPassanger()
	{
		var temp = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)]);

		return temp;
	}

	public PassangerController GetNewPassanger(Vector3 position, Quaternion rotation)
	{
		var temp = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)], position, rotation);

		return temp;
	}

	public void ReturnPassanger(PassangerController passanger)
	{
		Destroy(passanger.gameObject);
	}

	public int GetPassangerDencity()
	{
		// Returns a count between spawnChance percent of the maximum and the maximum, truncated.
		// For example, a maximum of 25 and a chance of 75 give a float from 18.75 to 25, which
		// becomes 18 up to 25.
		return (int)Random.Range(MaxPasssangersCount() * (spawnChance / 100f), MaxPasssangersCount());
	}

	public int GetGoingTrainChance()
	{
		return goingTrainChance;
	}

	public int GetExitTrainChance()
	{
		return exitTrainChance;
	}

	int MaxPasssangersCount()
	{
		// PassDensity 0, 1 and 2 choose low, mid and high, and any other value uses mid. For
		// example, mid off Android gives 50 × 50% = 25.
		switch(PlayerPrefsHelper.GetInt("PassDensity", 0))
        {
			case 0: return (int)((maxPasssangersCount / 100f) * low);
			case 1: return (int)((maxPasssangersCount / 100f) * mid);
			case 2: return (int)((maxPasssangersCount / 100f) * high);
			default: return (int)((maxPasssangersCount / 100f) * mid);
        }
	}

	void ChangeVolume()
	{
		panikaSound.volume = UserSettings.SoundVolume * localVolume;
	}
}
