/*
 * One of the three top stands, filled by SetUnit with the same avatar rules as a leaderboard row.
 * A click opens the stored profile through LeaderBoardController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopStandUnit : MonoBehaviour
{
	public Text name;

	public Text level;

	public Text gold;

	public Text train;

	public GameObject online;

	public List<GameObject> avatars = new List<GameObject>();

	private UserProfile user;

	public void SetUnit(UserProfile user)
	{
		this.user = user;
		// Rank and name share one text, so rank 2 shows as "2. " followed by the name; the level
		// text gets the localized suffix.
		name.text = user.rank + ". " + user.name;
		level.text = user.level + " " + Localizator.Localize("[lvl1]");
		gold.text = user.gold.ToString();
		train.text = user.trains.ToString();
		online.SetActive(user.online);
		foreach (GameObject avatar in avatars)
		{
			avatar.SetActive(false);
		}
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

	public void onClick()
	{
		LeaderBoardController.Instance.OpenUserProfile(user);
	}
}
