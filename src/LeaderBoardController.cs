/*
 * Shows the leaderboard panel, with the first three entries on the TopStandUnit stands and the
 * rest as prefab rows under VipTopContent. OpenStandartTop is usually reached through
 * InvokeOpenTop after a random wait of 0.5 to 3 seconds. It checks the network, builds the board
 * with FakeLeaderboardUnitCreater and fills the panel. Every row created is kept in objList so
 * that ClearLeaderBoard can destroy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderBoardController : MonoBehaviour
{
	public static LeaderBoardController Instance;

	public Transform VipTopContent;

	public Transform StandartTopContent;

	public Transform AllTopContent;

	public TopPlayers standartTop;

	public GameObject playerProfilePrefab;

	public int limit = 10;

	public int playerSurround = 1;

	private int maxRating;

	private int maxdriverRating;

	private int maxCabineRating;

	public List<TopStandUnit> topStand = new List<TopStandUnit>();

	public List<GameObject> objList = new List<GameObject>();

	private bool start;

	public GameObject loadingWindow;

	public ProfileUI profileUI;

	private void Awake()
	{
		Instance = this;
	}

	public void UpdateMaxStats()
	{
	}

	public void OpenTop(TopPlayers top)
	{
		ClearLeaderBoard();
		LoadTop(top, VipTopContent);
		SetThreeTopPlayers(top);
	}

	public void InvokeOpenTop()
	{
		Invoke("OpenStandartTop", UnityEngine.Random.Range(0.5f, 3f));
	}

	public void OpenStandartTop()
	{
		loadingWindow.SetActive(false);
		// Without a connection, the panel stays closed and an alarm shows instead. The loading
		// window is hidden either way.
		if (!AMUtils.AMNetwork.IsConnected())
		{
			HelperAlarm.Instance.CrossAlarm();
			return;
		}
		gameObject.SetActive(true);
		TopPlayers topPlayers = FakeLeaderboardUnitCreater.CreateTop();
		standartTop = topPlayers;
		LoadTop(topPlayers, VipTopContent);
		SetThreeTopPlayers(topPlayers);
	}

	public void OpenAllTop()
	{
	}

	private void SetThreeTopPlayers(TopPlayers top)
	{
		// With fewer than three entries, all stands are hidden rather than some being filled.
		if (top.topStandart.Count >= 3)
		{
			for (int i = 0; i < 3; i++)
			{
				topStand[i].SetUnit(top.topStandart[i]);
			}
			return;
		}
		foreach (TopStandUnit item in topStand)
		{
			item.gameObject.SetActive(false);
		}
	}

	private void LoadTop(TopPlayers top, Transform parent)
	{
		string myProfileId = "0";
		Debug.Log("LoadTop");
		foreach (UserProfile item in top.topStandart)
		{
			Debug.Log(item._id == myProfileId);
			// Ranks 1 to 3 get no row, since the stands show them.
			if (item.rank > 3)
			{
				CreateUnit(item, parent, item._id == myProfileId);
			}
		}
		// Surround entries get a row whatever their rank, placed after the top rows.
		foreach (UserProfile item in top.topPlayerSurround)
		{
			CreateUnit(item, parent, item._id == myProfileId);
		}
	}

	private void CreateUnit(UserProfile profile, Transform parent, bool myProfile)
	{
		GameObject row = UnityEngine.Object.Instantiate(playerProfilePrefab, parent);
		row.transform.localScale = new Vector3(1f, 1f, 1f);
		objList.Add(row);
		TopProfileUnit unit = row.GetComponent<TopProfileUnit>();
		unit.SetProfile(profile);
		if (myProfile)
		{
			unit.HighlightHowYour(profile);
		}
	}

	private void ClearLeaderBoard()
	{
		foreach (GameObject obj in objList)
		{
			UnityEngine.Object.Destroy(obj);
		}
		objList.Clear();
	}

	public void OpenUserProfile(UserProfile user)
	{
		profileUI.OpenProfile(user);
	}

	public void CloseLeaderboard()
	{
		gameObject.SetActive(false);
		ClearLeaderBoard();
	}
}
