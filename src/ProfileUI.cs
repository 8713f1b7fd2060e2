/*
 * Opens a profile panel for a given UserProfile. Name and level are set at once, an avatar is
 * picked by level band, and the counters count up from zero over two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ProfileUI : MonoBehaviour
{
	public GameObject profileUI;
	public Text name;
	public Text level;
	public Text trips;
	public Text moodPass;
	public Text passengers;
	public Text tickets;
	public Text gold;
	public List<GameObject> avatars = new List<GameObject>();

	void Start () {
		
	}
	
	public void OpenProfile(UserProfile user)
	{
		profileUI.SetActive(true);
		// The coroutine runs its first frame immediately, writing near-zero counters before the
		// name is set.
		StartCoroutine(CountLerp(user));

		name.text = user.name;
		level.text = user.level.ToString();

		SelectAvatars(user);
	}

	public void CloseProfileUI()
	{
		profileUI.SetActive(false);
	}

	void SelectAvatars(UserProfile user)
	{
		foreach (GameObject avatar in avatars) {
			avatar.SetActive(false);		
		}

		// Level bands: below 15 gives avatar 0, 15 to 39 gives 1, 40 to 59 gives 2, and 60 or more
		// gives 3. The list needs at least four entries.
		if (user.level < 15) {
			avatars[0].SetActive(true);
		} else if (user.level < 40) {
			avatars[1].SetActive(true);
		} else if (user.level < 60) {
			avatars[2].SetActive(true);
		} else {
			avatars[3].SetActive(true);
		}
	}

	IEnumerator CountLerp(UserProfile user)
	{
		// Unscaled time keeps the count running even while Time.timeScale is 0.
		float end = Time.unscaledTime + 2;
		int tripsCur = user.trips;
		int passCur = user.passengers;
		int ticketsCur = user.tickets;
		int moodCur = user.pass_mod;
		int goldCur = user.gold;

		while (Time.unscaledTime < end)
		{
			float t = (end - Time.unscaledTime)/2f;
			t = 1f - t;
			trips.text = string.Empty + (int)Mathf.Lerp(0, tripsCur, t);
			moodPass.text = string.Empty + (int)Mathf.Lerp(0, moodCur, t) + "%";
			passengers.text = string.Empty + (int)Mathf.Lerp(0, passCur, t);
			tickets.text = string.Empty + (int)Mathf.Lerp(0, ticketsCur, t);
			gold.text = string.Empty + (int)Mathf.Lerp(0, goldCur, t);

			yield return null;
		}

		// The truncating casts rarely reach the targets inside the loop, so the exact values are
		// written here.
		trips.text = string.Empty + tripsCur;
		moodPass.text = string.Empty + moodCur + "%";
		passengers.text = string.Empty + passCur;
		tickets.text = string.Empty + ticketsCur;
		gold.text = string.Empty + goldCur;
	}

}
