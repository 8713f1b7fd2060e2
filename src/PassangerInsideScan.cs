/*
 * Tracks which passengers are in a train, using the BoxCollider on this object. While the train is
 * stopped, trigger entries and exits update GameController's passenger count; mood turns on with
 * the first boarder and off when the count returns to 0. When the doors close, the transfer tally
 * is added to the stats. One second later, an overlap scan rebuilds the train's passenger list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassangerInsideScan : MonoBehaviour
{
	Train train;
	int passTransferedTemp;

	private void OnEnable()
	{
		EventAgregator.AddListener("CloseDoors", ScanForItems);
		EventAgregator.AddListener("OpenDoors", ChengePassangersCount);
	}

	private void OnDisable()
	{
		EventAgregator.RemoveListener("CloseDoors", ScanForItems);
		EventAgregator.RemoveListener("OpenDoors", ChengePassangersCount);
	}

	void Awake()
	{
		train = GetComponentInParent<Train>();
	}

	void ChengePassangersCount()
	{
	}

	void ScanForItems()
	{
		// The scan runs one second after CloseDoors, while the transfer tally is committed
		// immediately.
		Invoke("ScanInvoke", 1);

		UpdatePassangersTransferedStat();
	}

	void ScanInvoke()
	{
		// The list is rebuilt from scratch on each scan, so it holds only passengers inside the
		// box at that moment.
		train.passangersInTrain.Clear();

		BoxCollider _col = GetComponent<BoxCollider>();
		Vector3 box_position = _col.transform.position + _col.center;
		Vector3 half_extents = new Vector3(_col.size.x / 2F, _col.size.y / 2F, _col.size.z / 2F);

		ExtDebug.DrawBox(box_position, half_extents, _col.transform.rotation, new Color(1, 1, 1));
		Collider[] hitColliders = Physics.OverlapBox(box_position, half_extents, _col.transform.rotation);

		// Check all hit colliders
		for(var i = 0; i < hitColliders.Length; i++)
		{
			PassangerController pass = hitColliders[i].GetComponentInParent<PassangerController>();

			if(pass)
			{
				// Each passenger found is marked inside, taken off its station's list, parented to
				// this object and has its agent turned off.
				pass.state = PassangerController.PState.inside;
				pass.station.passangers.Remove(pass);
				hitColliders[i].transform.SetParent(this.transform);
				train.passangersInTrain.Add(pass);
				pass.Disable();
			}
		}
		EventAgregator.Invoke("PassangersScan");
	}


	void OnTriggerExit(Collider col)
	{
		PassangerController pass = col.GetComponentInParent<PassangerController>();

		// A passenger counts as leaving only if heading for the exit, and only while the train
		// speed is 0.
		if(pass && TrainController.Instance.speed == 0 && pass.state == PassangerController.PState.goExit)
		{
			GameController.Instance.passangersInTrain--;

			// mood
			if (MoodManager.Instance != null)
			{
				if (GameController.Instance.passangersInTrain == 0)
				{
					MoodManager.Instance.SetMood(false);
				}
			}

			UIPassangersCount.Instance.SignalPassengers();

			EventAgregator.Invoke(EventSignal.PassangerExit);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		PassangerController pass = col.GetComponentInParent<PassangerController>();

		if(pass && TrainController.Instance.speed == 0 && pass.state == PassangerController.PState.goSit)
		{
			// mood
			if (GameController.Instance.passangersInTrain == 0)
			{
				if(MoodManager.Instance != null)
				{
					MoodManager.Instance.SetMood(true);
				}
			}

			GameController.Instance.passangersInTrain++;

			passTransferedTemp++;

			UIPassangersCount.Instance.SignalPassengers();

			EventAgregator.Invoke(EventSignal.PassengerTick);
			pass.state = PassangerController.PState.inside;
		}
	}

	void UpdatePassangersTransferedStat()
	{
		GameController.Instance.passangersTransfered += passTransferedTemp;
		passTransferedTemp = 0;
	}
}
