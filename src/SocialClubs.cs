/*
 * On request, plays a click, logs an analytics event and opens the social network page with
 * Application.OpenURL.
 */
using UnityEngine;

public class SocialClubs : MonoBehaviour {

	void Start () {
	
	}
	
	public void FaceBookOpen () {
        SoundPlayer.Instance.PlayClick();
        AnalyticsGame.FaceBook();
            Application.OpenURL ("https://social.example/trains");
	
	}
}
