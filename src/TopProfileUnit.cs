/*
 * One leaderboard row. SetProfile copies a profile's rank, online state, name, level, gold and
 * trains into the UI, and keeps the profile so that a click opens it through
 * LeaderBoardController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopProfileUnit : MonoBehaviour
{
	public Text rank;

	public GameObject online;

	public Text name;

	public Text level;

	public Text gold;

	public Text train;

	public GameObject highlight;

	public Image pointer;

	public List<GameObject> avatars = new List<GameObject>();

	private UserProfile user;

	private void Start()
	{
	}

	public void SetProfile(UserProfile profile)
	{
		user = profile;
		rank.text = profile.rank.ToString();
		online.SetActive(profile.online);
		name.text = profile.name;
		level.text = profile.level.ToString();
		gold.text = profile.gold.ToString();
		train.text = profile.trains.ToString();
		SelectAvatars(profile);
	}

	private void SelectAvatars(UserProfile user)
	{
		foreach (GameObject avatar in avatars)
		{
			avatar.SetActive(false);
		}
		// The avatars list needs four entries: a level below 15 shows 0, 15 to 39 shows 1, 40 to
		// 59 shows 2, and 60 or more shows 3. For example, level 45 shows avatar 2.
		if (user.level < 15)
		{
			avatars[0].SetActive(true);
		}
		else if (user.level < 40)
		{
			avatars[1].SetActive(true);
		}
		else if (user.level < 60)
		{
			avatars[2].SetActive(true);
		}
		else
		{
			avatars[3].SetActive(true);
		}
	}

	public void HighlightHowYour(UserProfile profile)
	{
		highlight.SetActive(true);
	}

	public void onClick()
	{
		LeaderBoardController.Instance.OpenUserProfile(user);
	}
}
