/*
 * Unlocks maps by the player's level, where scores is the current level plus one, compared with
 * fixed thresholds. CheckScores swaps locked map logos for open ones. checkMap highlights one map,
 * sends that line to LinesData and shows either the play button or a lock message with the
 * required score. MenuController uses checkMap's result to decide whether a map choice is
 * accepted.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScores : MonoBehaviour
{
	public static MenuScores Instance;

	public Text BlockText;
	public GameObject ColorSelect, PlayButtonTrain, LockButtonTrain;
	public GameObject BuyTrainButton, BuyInAppTrain, RepairButton, RepairWindow, PlayDamagedTrain, RepairBefore, ChoosePaid;
	
	[Header("Maps",order = 1)]
	public GameObject[] logosPaidMaps = new GameObject[3];
	public GameObject[] logosMap = new GameObject[4];
	public TweenScale[] tweenMap = new TweenScale[4];
	public GameObject[] alphaMap = new GameObject[4];
	public GameObject PlayMapButton, LockMaps, LockImage, InfoButton;

	public Text ScoresText, PriceInAppTrainButton;

	private int scores;
	/// <summary>
	/// Required scores by map index: 0, 15, 30 and 60.
	/// </summary>
	private int[] pricesMaps = new int[4]{0,15,30,60};

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		CheckScores();
	}

	public void CheckScores()
	{
		// Recomputed only when CheckScores runs; checkMap compares against this stored value, so
		// call CheckScores again after the level changes.
		scores = StatisticPlayer.Instance.curLevel + 1;
		ScoresText.text = string.Empty + scores;

		if(scores>=40)
		{			
			logosMap[1].SetActive(true);
			logosPaidMaps[1].SetActive(false);
		}
		if(scores>=60)
		{
			logosMap[2].SetActive(true);
			logosPaidMaps[0].SetActive(false);

			logosMap[0].SetActive(true);
			logosPaidMaps[2].SetActive(false);
		}

		if(scores>=15)
		{
			logosPaidMaps[0].SetActive(false);
			logosMap[0].SetActive(true);
		}
		if(scores>=40)
		{
			logosPaidMaps[1].SetActive(false);
			logosMap[1].SetActive(true);
		}
		if(scores>=60)
		{
			logosPaidMaps[2].SetActive(false);
			logosMap[2].SetActive(true);
		}
	}

	public bool checkMap(int numMap)
	{
		LinesData.Instance.SetLineData(numMap);

		// Every map is reset first so that only numMap stays highlighted. numMap must be 0..3 for
		// both these arrays and LinesData.
		foreach(TweenScale t in  tweenMap)
		{	
			t.PlayReverse();
		}

		foreach(GameObject g in alphaMap)
		{
			g.SetActive(false);
		}

		alphaMap[numMap].SetActive(true);
		tweenMap[numMap].PlayForward();

		if(scores >= pricesMaps[numMap])
		{
			PlayMapButton.SetActive(true);
			LockMaps.SetActive(false);
			LockImage.SetActive(false);
			return true;
		}
		else
		{
			// The block string is a format whose {0} receives the required score, for example 30
			// for map 2.
			BlockText.text = string.Format( Localizator.GetString("block"), pricesMaps[numMap]);
			PlayMapButton.SetActive(false);
			LockMaps.SetActive(true);
			LockImage.SetActive(true);
			return false;
		}

	}

	public void disableLock()
	{
		LockImage.SetActive (false);
	}

	public void BuyedSpecialTrain()
	{
		BuyInAppTrain.SetActive(false);
		PlayButtonTrain.SetActive(true);
		PlayerPrefsHelper.SetBool("unlockedSnow", true);
		SoundPlayer.Instance.Play("cashier", 1f);
	}
}
