/*
 * Results window that fills its labels when VRDoors raises EndOnCall, subscribing only while it is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class VREndWindow : MonoBehaviour {
		

	public Image FillProgress;

	public Text Level, TimeSession,Coins,Passangers;

	void OnEnable()
	{
		// Subscribes each time the window is shown, as OnDisable unsubscribes when it is hidden.
		Subscribe ();
	}

	void OnDisable() 
	{
		VRDoors.EndOnCall -= SetNumbers;
	}
	void Subscribe()
	{
		VRDoors.EndOnCall += SetNumbers;
	}

	public void SetNumbers()
	{
		CDebug.Log("Подписчик сработал");
		// A negative silver balance is clamped to zero before it is shown.
		if (Stats.Silver < 0) {
			Stats.Silver = 0;
		}
		if(Timer.Instance!=null)TimeSession.text =  "" + Timer.Instance.text.text;
		else CDebug.LogError("ALARM!!!!");
		Passangers.text = "" + GameController.Instance.passangersTransfered;
		UICoinCounter.Instance.QuickRes ();
		// The stored level index is zero-based, so a saved 0 displays as 1.
		Level.text = "" + (PlayerPrefsHelper.GetInt ("lvlP", 0) + 1);
		FillProgress.fillAmount = UICoinCounter.Instance.res;
		// The coin label is read one second later, after QuickRes has run.
		Invoke ("GetSilver", 1f);
	}
	void GetSilver()
	{
		Coins.text = "" + Stats.Silver;
	}
}
