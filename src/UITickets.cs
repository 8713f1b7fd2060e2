/*
 * Shows tickets as count/max. AlarmTicket sets two achievements, plays a sound, restarts every
 * alarm tween, refreshes the label, and can open the fail screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITickets : MonoBehaviour {
	public static UITickets Instance;

	[Header("Скрипт отображающий штрафы:")]
    public UITweener[] AlarmTweens;

	public Text Tickets;
	// Use this for initialization
	void Start () {
		Instance = this;
		// Instance is assigned in Start, so any caller before then finds it null.
		Tickets.text = GameController.Instance.tickets + "/" + GameController.Instance.maxTickets;
	}

	public void AlarmTicket()
	{
		// Both achievements are set on every call, not only on the first ticket.
		SteamStatsAndAchievements.SetAchiv(AchivData.infractor);
		SteamStatsAndAchievements.SetAchiv(AchivData.anarchist);
		
		SoundPlayer.Instance.Play("ticket_negative", 1);
		for (int i = 0; i < AlarmTweens.Length; i++) {
			AlarmTweens [i].ResetToBeginning ();
			AlarmTweens [i].PlayForward ();

		}

		// The label is refreshed here, so the ticket count must already be increased before this
		// call.
		Tickets.text =GameController.Instance.tickets + "/" + GameController.Instance.maxTickets;
		// The fail screen opens only during play (menu state Normal) and before the level has finished.
		if(GameController.Instance.tickets >= GameController.Instance.maxTickets 
		   && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal && !GameController.Instance.FinishStatus)
		{
			 UICoinCounter.Instance.OpenFailContainer();
		}
	}
}
