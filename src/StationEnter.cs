/*
 * Switches the game between the running state and the at-station state when the train passes a
 * station trigger. StationFunction reads arrival or departure from enter and the travel direction.
 * On arrival it hands the station to the stop-train mini-game, updates the auto-announcer state,
 * takes away free speed control and help, and fades fog out. On departure it does the reverse and
 * fades fog back in. The access flag on TrainSpeedControlManager makes each fade and help switch
 * run once per arrival or departure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StationEnter : MonoBehaviour {
	public int NumStation;
	public bool enter;
	public Station station;
	public bool isParent;
    public bool finish;

	float target;
	float target2;

	public bool reset;
	public Transform StartPoint;
	public Transform EndPoint;
	public Transform Target;
    public Transform StartTarget;

    private float s;

    float duration=1.0f;



    void Start()
	{
		// These are the starting fade targets. Only target2, the fog density, is used by
		// LerpLights; target is set alongside it but not read there.
		target = 0.0001f;
		target2 = 0f;

		// With isParent the station is found among the parents; otherwise station keeps the value
		// it was given in the inspector.
		if (isParent)
		station=GetComponentInParent<Station>();

	}


	IEnumerator LerpLights()
	{
		
		float end = Time.time + duration;
		float startNum = RenderSettings.ambientIntensity;
		float startNum2 = RenderSettings.fogDensity;
		while (Time.time < end)
		{
			// t rises from 0 toward 1 over duration. Example: 0.25 s after the start, (end - now)
			// / 1 = 0.75, so t = 0.25 and fog is a quarter of the way to target2.
			var t = (end - Time.time) / duration;
			t = 1.0f - t;

			RenderSettings.fogDensity = Mathf.Lerp(startNum2, target2, t);
		

			yield return null;
		}
	}



	public void StationFunction()
	{
		station.gameObject.SetActive(true);
		// The same trigger means arrival when enter matches the travel direction and departure
		// when it does not. So with enter true, the trigger is an arrival going forward and a
		// departure going backward.
		if (enter == GameController.Instance.forwardDirection)
			{
				UIDoorsButton.enableDoors = false;

	            station.OnStationEnter(GameController.Instance.trains[0]);
                AnalyticsGame.StationEnter(station.NameStation);
                        
	            if(AutoInformator.Instance!=null)
	            {
	                AutoInformator.Instance.State=AutoInformator.StatusInfo.OnStation;

	                // At a last station that is not one-shot, the announcer's direction factor
	                // Koef changes sign.
	                if(station.LastStation && !station.OneShotStation)
	                {
	                    AutoInformator.Instance.State=AutoInformator.StatusInfo.LastStation;
	                    AutoInformator.Instance.Koef*=-1;
	                    
	                }

	                // This runs before firstStationEnd is set just below. So the first visit to a
	                // one-shot station stays OnStation, and only a later one-shot visit becomes
	                // LastStation.
	                if(AutoInformator.Instance.firstStationEnd && station.OneShotStation)
	                {
	                   
	                    AutoInformator.Instance.State = AutoInformator.StatusInfo.LastStation;
	                }

	                if(station.OneShotStation)
	                {
	                    AutoInformator.Instance.Koef*=-1;
	                    AutoInformator.Instance.firstStationEnd=true;
	                }

	            }

                
				// Distance on the ground plane only, with height left out. Example: dx 3 and dz 4
				// give s = 5. The mini-game gets this as the stopping distance to Target.
				float a, b;
				a = Target.position.x - StartTarget.position.x;
				b = Target.position.z - StartTarget.position.z;
				s = Mathf.Sqrt(a * a + b * b);

                StationStopTrain_MiniGame.Instance.SetTransform(Target, GameController.Instance.trains[0], s);

                

				TrainSpeedControlManager.Instance.inStation = true;
				CameraButton.Instance.ActivateBtn(true);
				
	            // access is true while the train runs freely. Clearing it here and setting it
	            // again on departure keeps the fade and help switches from repeating.
	            if (TrainSpeedControlManager.Instance.access)
               {
                   if(finish)
                   {
                       TrainUserControls.Instance.OpenChoose = true;
                   }

	                TrainSpeedControlManager.Instance.access = false;
					GameController.Instance.activateHelp = false;
					GameController.Instance.speedHelp = false;

	                // A fog target of 0.0001 almost removes fog inside the station; departure
	                // fades back to 0.03.
	                target = 0.0f;
					target2 = 0.0001f;
	                StartCoroutine("LerpLights");

               }
	        }
        
	    else	
			{
                // reset is only set on departure, so whatever reads it learns the train left a
                // station.
                reset=true;

                StationStopTrain_MiniGame.Instance.StopMiniGame();       
                
				station.OnStationExit(GameController.Instance.trains[0]);
                if(AutoInformator.Instance!=null)
                {
                   
                    AutoInformator.Instance.State=AutoInformator.StatusInfo.BeforeStation;
                    
                }
                
                

				UIDoorsButton.lockedDoors = false;
				UIDoorsButton.enableDoors = false;

				TrainSpeedControlManager.Instance.inStation = false;
				CameraButton.Instance.ActivateBtn(false);


	            if (!TrainSpeedControlManager.Instance.access)
	            {
	                
					TrainSpeedControlManager.Instance.access = true;
					GameController.Instance.activateHelp = true;
					GameController.Instance.speedHelp = true;
	                

	                target = 0.35f;
					target2 = 0.03f;
	                StartCoroutine("LerpLights");
	            }

			}
	}


}
