/*
 * Fills the menu's text labels once at start. Most labels get a localized string looked up by key,
 * while the next-rank line and the rank name come from the player's statistics.
 * StatisticPlayer.Instance and UtilSkill.Instance must already exist when this Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizatorMenu : MonoBehaviour
{
	public Text Choose;
	public Text Choose2;
	public Text Buy;
	public Text View;
	public Text StartBtn;
	public Text RepairBtn;
	public Text RepairTitle;
	public Text FixRepairNow;
	public Text Passangers;
	public Text Fines;
	public Text Trips;
	public Text YourRank;
	public Text Level;
	public Text PassangersInfo;
	public Text RewardButton;
	public Text Lock;
	public Text NewRank;
	public Text Zvanie;

	private int curLvl;

	void Start()
	{
		// Concatenating with string.Empty turns a null lookup result into an empty label.
		Lock.text = string.Empty + Localizator.GetString("lock");
		Passangers.text = string.Empty + Localizator.GetString("Passangers");
		Fines.text = string.Empty + Localizator.GetString("Tickets");
		Trips.text = string.Empty + Localizator.GetString("trips");
		YourRank.text = string.Empty + Localizator.GetString("yourRank");
		Level.text = string.Empty + Localizator.GetString("Level");
		RewardButton.text = string.Empty + Localizator.GetString ("watchVideo");

		curLvl = StatisticPlayer.Instance.curLevel;
		// The number returned for the current level is appended straight after the localized
		// levelUp text, with no separator.
		int levelUp = UtilSkill.Instance.HowNextRank (curLvl);
		NewRank.text = string.Empty + Localizator.GetString ("levelUp") + levelUp;

		int rank = StatisticPlayer.Instance.zvanie;
		Zvanie.text = string.Empty + StatisticPlayer.Instance.GetNameRank (rank);

		Choose.text = string.Empty + Localizator.GetString("puton");
		Choose2.text = string.Empty + Localizator.GetString("puton");

		View.text = string.Empty + Localizator.GetString("view_noun");
		Buy.text = string.Empty + Localizator.GetString("buy");

		StartBtn.text = string.Empty + Localizator.GetString("start");
		// The repair button and the repair title share one key, as do Passangers and
		// PassangersInfo.
		RepairBtn.text = string.Empty + Localizator.GetString("ss_repair");
		RepairTitle.text = string.Empty + Localizator.GetString("ss_repair");
		FixRepairNow.text = string.Empty + Localizator.GetString("ss_repnow");
		PassangersInfo.text = string.Empty + Localizator.GetString("Passangers");
	}
}
