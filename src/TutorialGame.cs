 /*
  * While Stats.needTutor is set, the first door opening clears it, hides BlockContent and shows
  * TutorialContent; GoToMenu loads the menu scene and shows an interstitial ad.
  */
 using UnityEngine;

public class TutorialGame : MonoBehaviour {

	public GameObject[] BlockContent;
	public GameObject[] TutorialContent;
    
	void OnEnable(){
		if (Stats.needTutor) {			
			EventAgregator.AddListener("OpenDoors", StartEndTutor);
		}
	}
	void OnDisable(){
		EventAgregator.RemoveListener("OpenDoors", StartEndTutor);
	}
	
	public void StartEndTutor () {
		Stats.needTutor = false;
		foreach (var item in BlockContent) {
			item.SetActive(false);
		}
		foreach (var item in TutorialContent) {
			item.SetActive(true);
		}
	}
	
	public void GoToMenu () {
		CustomLevelLoader.LoadLevel("menu");
		AMEvents.Ad.Interstitial.Show();
		AnalyticsGame.ShowADS();
	}
}
